/*
 * Holds one instance config row; Init turns its text fields into ready-to-use values. The brush
 * ids become an int list and the point string becomes the player's start Point. The name property
 * picks one of the four localized names through GetStrByType.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstanceConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
	public string nameTw;
    public int battleFieldId;
    public int type;
    public int difficulty;
    public int openlevel;
    public int level;
    public int timeLimit;
    public int stage;
    public int armylimit;
    public int timestart;
    public string point;
    public string defPoint;
    public string brush_id;
    public int energy;
    public string skilltime;
    public int wall;
    public int reward;
    public int reward_detail; //宝箱id
    public int number; //单场出兵数量
    public string pic;
    public List<int> brushIdList;
    public Point playerPoint = Point.Zero;

    public InstanceConfigVo()
    {
        
    }


    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }

    public override void Init()
    {
        // Each ';'-separated piece is parsed in order, so "101;102" gives brushIdList [101, 102].
        string[] arr = brush_id.Split(';');
        brushIdList = new List<int>();
        for (int i = 0; i < arr.Length; i++)
        {
            brushIdList.Add(GameUtil.IntParse(arr[i]));
        }
        // An empty point keeps playerPoint at Point.Zero. Otherwise "12_34" gives Point(12, 34),
        // and only the first two '_' parts are read.
        if (point != string.Empty)
        {
            string[] pointArr = point.Split('_');
            int x = GameUtil.IntParse(pointArr[0]);
            int y = GameUtil.IntParse(pointArr[1]);
            playerPoint = new Point(x, y);
        }
    }
}
