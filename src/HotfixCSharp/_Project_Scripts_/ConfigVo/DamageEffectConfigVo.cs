/*
 * Config row for damage effects. Init parses its position-list strings, where ';' separates
 * entries and '|' separates the parts of one entry. The fire lists and boom take x and z with y
 * fixed at 0, rockfall takes all three axes, and boom also takes a delay. Each array is sized to
 * the number of entries. An entry with too few parts keeps its default value, and an empty string
 * leaves the array null.
 */
using System;
using UnityEngine;

//伤害特效表vo
public class DamageEffectConfigVo : BaseConfigVo
{
    public string fire01;  //fire01火柱，坐标列表
    public string fire02;  //fire02炸弹直线火点，坐标列表
    public string fire03;  //fire03导弹扇形火点，坐标列表
    public string rockfall; //rockfall落石，坐标列表 x|y|z;x|y|z
    public string boom; //炸弹特效，坐标列表 x|z|时间(s);x|z|时间
    public string note; //备注

    public Vector3[] fire01_arr;
    public Vector3[] fire02_arr;
    public Vector3[] fire03_arr;
    public Vector3[] rockfall_arr;
    public PositionAndDelay[] boom_arr;


    public override void Init()
    {
        string[] strs;
        if (!string.IsNullOrEmpty(fire01))
        {
            strs = fire01.Split(';');
            // A trailing ';' adds an empty last entry, which stays a zero vector.
            fire01_arr = new Vector3[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                string[] _strs = strs[i].Split('|');
                if (_strs.Length >= 2)
                {
                    // "1.5|2" gives (1.5,0,2). Any parts after the second are ignored.
                    fire01_arr[i] = new Vector3(GameUtil.FloatParse(_strs[0]), 0, GameUtil.FloatParse(_strs[1]));
                }
            }
        }
        if (!string.IsNullOrEmpty(fire02))
        {
            strs = fire02.Split(';');
            fire02_arr = new Vector3[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                string[] _strs = strs[i].Split('|');
                if (_strs.Length >= 2)
                {
                    fire02_arr[i] = new Vector3(GameUtil.FloatParse(_strs[0]), 0, GameUtil.FloatParse(_strs[1]));
                }
            }
        }
        if (!string.IsNullOrEmpty(fire03))
        {
            strs = fire03.Split(';');
            fire03_arr = new Vector3[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                string[] _strs = strs[i].Split('|');
                if (_strs.Length >= 2)
                {
                    fire03_arr[i] = new Vector3(GameUtil.FloatParse(_strs[0]), 0, GameUtil.FloatParse(_strs[1]));
                }
            }
        }

        if (!string.IsNullOrEmpty(rockfall))
        {
            strs = rockfall.Split(';');
            rockfall_arr = new Vector3[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                string[] _strs = strs[i].Split('|');
                if (_strs.Length >= 3)
                {
                    // "1|2|3" gives (1,2,3). Entries with fewer than three parts stay zero.
                    rockfall_arr[i] = new Vector3(GameUtil.FloatParse(_strs[0]), GameUtil.FloatParse(_strs[1]), GameUtil.FloatParse(_strs[2]));
                }
            }
        }

        if (!string.IsNullOrEmpty(boom))
        {
            strs = boom.Split(';');
            boom_arr = new PositionAndDelay[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                string[] _strs = strs[i].Split('|');
                if (_strs.Length >= 3)
                {
                    // "4|6|0.5" gives position (4,0,6) with a delay of 0.5. Entries with fewer
                    // than three parts leave null in boom_arr.
                    PositionAndDelay pond = new PositionAndDelay();
                    pond.position = new Vector3(GameUtil.FloatParse(_strs[0]), 0, GameUtil.FloatParse(_strs[1]));
					pond.delay = GameUtil.FloatParse(_strs[2]);
					boom_arr[i] = pond;
                }
            }
        }
    }
}
