/*
 * Configuration row for one conquest region. Init turns the raw text columns into arrays and
 * vectors: citys[i] and positions[i] describe the same city slot, and rewards holds the region's
 * prize items. The name property picks among the four per-language names through GetStrByType.
 */
using UnityEngine;

public class ConquerConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string pic;
    public string pic_small;
    public string pic_coord;
    public string include;
    public int wei;
    public int shu;
    public int wu;
    public string coordinate;
    public string reward;
    public string details;

    public int[] citys;
    public Vector2[] positions;

    public ItemSimpleInfo[] rewards;

    public Vector2 pic_pos;

    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    /// <summary>
    /// Each int.Parse throws on text that is not a number, so an empty include yields one empty
    /// part and fails.
    /// </summary>
    public override void Init()
    {
        /*
 * 解析 citys
 */
        string[] citySplit = include.Trim().Split(';');
        citys = new int[citySplit.Length];
        for (int i = 0; i < citySplit.Length; i++)
        {
            citys[i] = int.Parse(citySplit[i]);
        }

        /*
         * 解析城市坐标
         */
        citySplit = coordinate.Trim().Substring(1).Split('|');
        positions = new Vector2[citySplit.Length];
        string[] positionSplit;
        for (int i = 0; i < citySplit.Length; i++)
        {
            positionSplit = citySplit[i].Trim().Split(';');
            if (positionSplit.Length >= 2) //坐标
            {
                positions[i] = new Vector2(int.Parse(positionSplit[0]), int.Parse(positionSplit[1]));
            }
        }

        /*
         * 解析奖励
         */
        citySplit = reward.Trim().Split(';');
        rewards = new ItemSimpleInfo[citySplit.Length];
        for (int i = 0; i < citySplit.Length; i++)
        {
            positionSplit = citySplit[i].Trim().Split('|');
            if (positionSplit.Length >= 2)
            {
                rewards[i].id = int.Parse(positionSplit[0]);
                rewards[i].num = int.Parse(positionSplit[1]);
            }
        }

        // pic_pos is only set when pic_coord has at least an x and a y; otherwise it keeps its
        // previous value.
        citySplit = pic_coord.Split(';');
        if(citySplit.Length >= 2)
        {
            pic_pos = new Vector2(int.Parse(citySplit[0]), int.Parse(citySplit[1]));
        }
    }
}
