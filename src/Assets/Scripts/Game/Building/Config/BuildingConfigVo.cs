/*
 * Holds one row of the base building table. GetStrByType picks the name and effect text from four
 * language columns. Init then parses the semicolon-separated string columns into a dictionary and
 * three lists. Init must run after the string fields are filled. It appends and never clears, so
 * each call adds entries again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 建筑基础配置文件表
/// </summary>
public class BuildingConfigVo : BaseConfigVo
{
    /// <summary>
    /// 建筑名称
    /// </summary>
    public string namec;
    public string namee;
    public string namek;
    public string nameTw;
    public string name
    {
        get
        {
            return GetStrByType(namec, namee, namek, nameTw);
        }
    }

    public string icon;

    /// <summary>
    /// 玩家基础等级开放要求
    /// </summary>
    public int level_demand;

    /// <summary>
    /// 建筑等级开放要求
    /// </summary>
    public string build_level_demand;
    /// <summary>
    /// Init fills this from build_level_demand: the key is the building id before the '|' and the
    /// value is the level after it.
    /// </summary>
    public Dictionary<int, int> dicBuildingId_Level = new Dictionary<int, int>();

    /// <summary>
    /// 建筑效果描述
    /// </summary>
    public string build_effectc;
    public string build_effecte;
    public string build_effectk;
    public string build_effectTw;
    public string build_effect
    {
        get
        {
            return GetStrByType(build_effectc, build_effecte, build_effectk, build_effectTw);
        }
    }

    /// <summary>
    /// 可扩建等级
    /// </summary>
    public string ext_build_level;
    public List<int> extendBuildingLevelList = new List<int>();

    /// <summary>
    /// 可扩建玩家等级
    /// </summary>
    public string ext_role_level;
    public List<int> extendPlayerLevelList = new List<int>();

    /// <summary>
    /// 关联科技
    /// </summary>
    public string tech_id;
    public List<int> technologyList = new List<int>();

    /// <summary>
    /// 优先级，越大则优先显示和处理
    /// </summary>
    public int priority;

    public override void Init()
    {
        //建筑开放要求
        string[] arrayStrings = build_level_demand.Split(';');
        foreach (var vo in arrayStrings)
        {
            // Skips empty pieces, such as the one left after a trailing ';' or the single piece
            // from an empty column.
            if (vo != string.Empty)
            {
                string[] infoArrayStrings = vo.Split('|');
                // Each entry is 'id|level'. For example, '3|5;7|2' gives {3:5, 7:2}. A repeated id
                // makes Dictionary.Add throw.
                dicBuildingId_Level.Add(GameUtil.IntParse(infoArrayStrings[0]), GameUtil.IntParse(infoArrayStrings[1]));
            }
        }

        //可扩建等级
        arrayStrings = ext_build_level.Split(';');
        foreach (var vo in arrayStrings)
        {
            if (vo != string.Empty)
            {
                // For example, '5;10' gives [5, 10], in the same order as the string. The two
                // lists that follow are parsed the same way.
                extendBuildingLevelList.Add(GameUtil.IntParse(vo));
            }
        }

        //可扩建玩家等级
        arrayStrings = ext_role_level.Split(';');
        foreach (var vo in arrayStrings)
        {
            if (vo != string.Empty)
            {
                extendPlayerLevelList.Add(GameUtil.IntParse(vo));
            }
        }

        //建筑相关科技
        arrayStrings = tech_id.Split(';');
        foreach (var vo in arrayStrings)
        {
            if (vo != string.Empty)
            {
                technologyList.Add(GameUtil.IntParse(vo));
            }
        }
    }
}
