/*
 * Config row for an expedition field. It holds plain fields matching the table columns listed
 * below, two text properties chosen by language, and an Init pass that turns the defPoint and
 * atkPoint strings into lists of Points. Init must run before defPointList or atkPointList are
 * read, because both lists start empty and nothing else fills them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExpeditionFieldConfigVo : BaseConfigVo
{
    //Tid	名字	场景ID	攻击阵营	防御阵营	战斗时长	进攻方发起远征提示			防御方被打提示			男声配音	女声配音	每回合消耗宅邸心情值	每个分身消耗心情值	士兵上限	系统技能统计	技能详细	每回合掉落	击败后发放奖励	远征地点免战次数	祝酒语音	祝酒台词

    public int battleFieldId;
    public string atkPoint;
    public string defPoint;
    public int lasttime;
    public string tipsChinese;
    public string tipsEnglish;
    public string tipsKorean;
    public string tipsTw;
    public int energy;
    public float separatetime;
    public int armylimit;
    public string systemskill;
    public int details;
    public string itemid;
    public string fightreward;
    public int limit;
    public string wine;
    public string dialogueChinese;
    public string dialogueEnglish;
    public string dialogueKorean;
    public string dialogueTw;

    /// <summary>
    /// Filled only by Init. readonly fixes which list object this is, not what it contains.
    /// </summary>
    public readonly List<Point> defPointList = new List<Point>();
    public readonly List<Point> atkPointList = new List<Point>();

    /// <summary>
    /// Chooses among the four tips strings through GetStrByType on every read. Nothing is cached.
    /// </summary>
    public string tips
    {
        get
        {
            return GetStrByType(tipsChinese, tipsEnglish, tipsKorean, tipsTw);
        }
    }

    /// <summary>
    /// Works like tips, choosing among the four dialogue strings. AgainstRespReceive replaces its
    /// %s1 and %s2 placeholders.
    /// </summary>
    public string dialogue
    {
        get
        {
            return GetStrByType(dialogueChinese, dialogueEnglish, dialogueKorean, dialogueTw);
        }
    }

    /// <summary>
    /// Each string is a ';'-separated list of x_y pairs. For example, "3_4;5_6" gives Points (3,4)
    /// and (5,6). Empty entries, such as the one after a trailing ';', are skipped.
    /// </summary>
    public override void Init()
    {
        //defPoint解析
        string[] defArr = defPoint.Split(new char[] { ';' });
        foreach (string point in defArr)
        {
            if (point != string.Empty)
            {
                string[] subArr = point.Split(new char[] { '_' });
                int x = GameUtil.IntParse(subArr[0]);
                int y = GameUtil.IntParse(subArr[1]);
                defPointList.Add(new Point(x, y));
            }
        }
        //atkPoint解析
        string[] atkArr = atkPoint.Split(new char[] { ';' });
        foreach (string point in atkArr)
        {
            if (point != string.Empty)
            {
                string[] subArr = point.Split(new char[] { '_' });
                int x = GameUtil.IntParse(subArr[0]);
                int y = GameUtil.IntParse(subArr[1]);
                atkPointList.Add(new Point(x, y));
            }
        }
    }
}
