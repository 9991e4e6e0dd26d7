/*
 * Holds one guide-war configuration row, and Init turns its three point strings into lists of grid
 * points. The defPoint, atkPoint and monsterPoint strings are each split the same way and appended
 * to defPointList, atkPointList and monsterPointList. The other string fields stay as raw text.
 * The name property returns one of four language variants through the base class's GetStrByType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideWarConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public string pic;
    public int battleFieldId;
    public string atkPoint;
    public string defPoint;

    public string monsterPoint;
    public string guardsPoint;
    public int wall;
    public int guard_num;
    public int people;
    public int hp;
    public string random_id;
    public string monster_num;
    public string tick;
    public string guards_id;
    public string guards_num;
    public int wallreward_need;
    public string wallreward_id;
    public string wallreward_num;
    public string atkreward_id;
    public string atkreward_num;

    /// <summary>
    /// Filled only by Init. The lists are readonly references and are never cleared here, so
    /// calling Init twice appends every point a second time.
    /// </summary>
    public readonly List<Point> defPointList = new List<Point>();
    public readonly List<Point> atkPointList = new List<Point>();
    public readonly List<Point> monsterPointList = new List<Point>();

    public GuideWarConfigVo() : base()
    {
    }

    public string name
    {
        get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); }
    }

    public override void Init()
    {
        // Entries are separated by ';' and each entry has the form row_col. For "3_4;5_6;" this
        // yields (3,4) and (5,6), and the check below skips the empty piece after the trailing
        // ';'. Any part after a second '_' is ignored.
        string[] defPoints = defPoint.Split(';');
        foreach (string tempPoint in defPoints)
        {
            if (tempPoint != string.Empty)
            {
                var pointArr = tempPoint.Split('_');
                int row = GameUtil.IntParse(pointArr[0]);
                int col = GameUtil.IntParse(pointArr[1]);
                defPointList.Add(new Point(row, col));
            }
        }

        string[] atkPoints = atkPoint.Split(';');
        foreach (string tempPoint in atkPoints)
        {
            if (tempPoint != string.Empty)
            {
                var pointArr = tempPoint.Split('_');
                int row = GameUtil.IntParse(pointArr[0]);
                int col = GameUtil.IntParse(pointArr[1]);
                atkPointList.Add(new Point(row, col));
            }
        }

        string[] monsterPoints = monsterPoint.Split(';');
        foreach (string tempPoint in monsterPoints)
        {
            if (tempPoint != string.Empty)
            {
                var pointArr = tempPoint.Split('_');
                int row = GameUtil.IntParse(pointArr[0]);
                int col = GameUtil.IntParse(pointArr[1]);
                monsterPointList.Add(new Point(row, col));
            }
        }
    }
}
