/*
 * Holds one spawn-point row and turns its packed text fields into usable values. Init splits
 * monster and number on ';' into parallel int lists, where index i of monsterList pairs with index
 * i of numberList. It also parses monsterPoint, written as "x_y", into refreshPoint, which stays
 * Point.Zero when monsterPoint is empty. pointView hands the four per-language point names to
 * GetStrByType.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstanceBrushConfigVo : BaseConfigVo
{
    //类
    public int way;
    //阶段
    public int stage;
    //刷怪点ID
    public int pointID;
    //中文点名
    public string pointViewChinese;
    //英文点名
    public string pointViewEnglish;
    //韩文点名
    public string pointViewKorean;
    //台湾点名
    public string pointViewTw;
    //刷怪点坐标
    public string monsterPoint;
    //刷新时间
    public string time;
    //刷怪ID
    public string monster;
    //刷怪数量
    public string number;
    //怪物释放技能时间
    public string skilltime;
    //怪物列表
    public List<int> monsterList;
    //怪物对应数量
    public List<int> numberList;
    //刷怪点坐标
    public Point refreshPoint = Point.Zero;

    public string pointView {
        get {
            return this.GetStrByType(pointViewChinese, pointViewEnglish, pointViewKorean, pointViewTw);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>

    public override void Init()
    {
        // Each ';'-separated entry goes through GameUtil.IntParse in order. Readers such as
        // ComponentArenaInfoItem index monsterList and numberList together, so both strings need
        // the same number of entries.
        string[] monsterStrArray = this.monster.Split(';');
        this.monsterList = new List<int>();
        for (int i = 0; i < monsterStrArray.Length; i++)
        {
            this.monsterList.Add(GameUtil.IntParse(monsterStrArray[i]));
        }
        
        string[] monsterNumStrArray = this.number.Split(';');
        this.numberList = new List<int>();
        for (int i = 0; i < monsterNumStrArray.Length; i++)
        {
            this.numberList.Add(GameUtil.IntParse(monsterNumStrArray[i]));
        }

        if (this.monsterPoint != string.Empty)
        {
            // Only the first two '_' parts are read, so "12_34" gives Point(12, 34).
            string[] vecString = this.monsterPoint.Split('_');
            int x = GameUtil.IntParse(vecString[0]);
            int y = GameUtil.IntParse(vecString[1]);
            this.refreshPoint = new Point(x, y);
        }
    }
}
