/*
 * Holds one world-map town's configuration row: four localized names, camp, level, star and
 * several map-point strings. Init turns five of those strings into Point lists; each string is a
 * ';'-separated series of "x_y" pairs. guardsPoint and the other string fields stay raw text, and
 * the lists stay empty until Init runs. TownVo looks a row up by city id when it is built.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
///大地图城池
/// </summary>
public class TownConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public int camp;
    public int battleFieldId;
    public string defPoint;
    public string atkPoint;
    public string monsterPoint;
    public string guardsPoint;
    public string militaryPoint;
    public string atkstonePoint;
    public int defstrongguardLimit;
    public int towntap;
    public int level;
    public int guard_num;
    public int star;
    public string side_town;
    public int people;
    public string unlock_level;
    public string town_icon;
    public string map_icon;

    public int state;
    public int revolt;

    /// <summary>
    /// Filled only by Init. readonly fixes the list objects, not their contents, so a second Init
    /// call appends the same points again.
    /// </summary>
    public readonly List<Point> defPointList = new List<Point>();
    public readonly List<Point> atkPointList = new List<Point>();
    public readonly List<Point> monsterPointList = new List<Point>();
    public readonly List<Point> militaryPointList = new List<Point>();
    /// <summary>
    /// Built from atkstonePoint; no field of a matching name is parsed.
    /// </summary>
    public readonly List<Point> speTowersPointList = new List<Point>();

    public string name
    {
        get
        {
            // Passes the four name fields to GetStrByType in the order Chinese, English, Korean,
            // Tw, and returns what it picks.
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
        }
    }
    public override void Init()
    {
        string[] arrayStr;
        string[] strPoint;
        // Example: "3_4;5_6;" splits into "3_4", "5_6" and an empty tail. The empty part is
        // skipped, giving points (3,4) and (5,6). Each non-empty part must contain '_', because
        // index 1 of its split is read.
        arrayStr = defPoint.Split(';');
        foreach (string str in arrayStr)
        {
            if (str != string.Empty)
            {
                strPoint = str.Split('_');
                int x = GameUtil.IntParse(strPoint[0]);
                int y = GameUtil.IntParse(strPoint[1]);
                defPointList.Add(new Point(x, y));
            }
        }

        arrayStr = atkPoint.Split(';');
        foreach (string str in arrayStr)
        {
            if (str != string.Empty)
            {
                strPoint = str.Split('_');
                int x = GameUtil.IntParse(strPoint[0]);
                int y = GameUtil.IntParse(strPoint[1]);
                atkPointList.Add(new Point(x, y));
            }
        }

        arrayStr = monsterPoint.Split(';');
        foreach (string str in arrayStr)
        {
            if (str != string.Empty)
            {
                strPoint = str.Split('_');
                int x = GameUtil.IntParse(strPoint[0]);
                int y = GameUtil.IntParse(strPoint[1]);
                monsterPointList.Add(new Point(x, y));
            }
        }
        
        arrayStr = militaryPoint.Split(';');
        foreach (string str in arrayStr)
        {
            if (str != string.Empty)
            {
                strPoint = str.Split('_');
                int x = GameUtil.IntParse(strPoint[0]);
                int y = GameUtil.IntParse(strPoint[1]);
                militaryPointList.Add(new Point(x, y));
            }
        }

        arrayStr = atkstonePoint.Split(';');
        foreach (string str in arrayStr)
        {
            if (str != string.Empty)
            {
                strPoint = str.Split('_');
                int x = GameUtil.IntParse(strPoint[0]);
                int y = GameUtil.IntParse(strPoint[1]);
                speTowersPointList.Add(new Point(x, y));
            }
        }
        
    }
}
