/*
 * Holds one row of the world war battlefield table. Its fields are filled from config text, and
 * Init then turns three text columns into typed data: guard_num into the guards int array, and
 * defPoint and atkPoint into lists of Point. The name property hands the four per-language name
 * columns to GetStrByType.
 */
using System;
using System.Collections.Generic;

public class WorldWarConfigVo : BaseConfigVo
{
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    public int battleFieldId;//战地ID
    public int type;//据城类型
    public int totalarmylimit;//据城总兵力
    public int armylimit;//领土格子的兵力
    public string atkPoint; //攻城点
    public List<Point> cAtkPointList = new List<Point>();
    public string defPoint; //驻守点
    public List<Point> cDefPointList = new List<Point>();
    public string atkguardpoint;//攻城驻守点
    public string defguardpoint;//防守驻守点
    public string guard_num;//可驻守人数
    public int[] guards;
    public string guard;//守卫纪律
    public int openlevel;//开放领主等级
    public int requirelevel;//准入等级
    public int enemykill;//击杀空间
    public float tactic_expdetail;//战术值盈亏
    public float militarydetail;//军事点盈亏
    public string fighting_num;//战斗中允许再次出战人数
    public float fighting_atk_limit;//强制终止攻方血量
    public float fighting_dgerdt_limit;//强制终止守方血量
    public int fighting_time;//战斗时间
    public int last_time;
    public int last_hp;
    public int lastbuff;
    public string name
    {
        get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); }
    }

    public override void Init()
    {
        // guard_num must be a semicolon-separated list of integers with no empty pieces, because
        // int.Parse throws FormatException otherwise, for example on a trailing ';'. A value of
        // "3;5;8" gives {3, 5, 8}.
        string[] tmpArr = guard_num.Trim().Split(';');
        guards = new int[tmpArr.Length];
        for (int i = 0; i < tmpArr.Length; i++)
        {
            guards[i] = int.Parse(tmpArr[i]);
        }

        // Points are written as x_y and separated by ';'; for example, "12_4;13_5" adds (12,4) and
        // then (13,5), and empty pieces are skipped. Init appends to lists created at field
        // initialization, so running it twice would duplicate every point.
        string[] arr = defPoint.Split(';');
        foreach (string xy in arr)
        {
            if (xy != string.Empty)
            {
                string[] xys = xy.Split('_');
                int x = GameUtil.IntParse(xys[0]);
                int y = GameUtil.IntParse(xys[1]);
                cDefPointList.Add(new Point(x, y));
            }
        }

        string[] arr2 = atkPoint.Split(';');
        foreach (string xy in arr2)
        {
            if (xy != string.Empty)
            {
                string[] xys = xy.Split('_');
                int x = GameUtil.IntParse(xys[0]);
                int y = GameUtil.IntParse(xys[1]);
                cAtkPointList.Add(new Point(x, y));
            }
        }
    }
}
