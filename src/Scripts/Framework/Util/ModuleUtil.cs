/*
 * Module helpers: reading a town id from a node name, classifying a config id by the table that
 * holds it, and clamping map drag offsets.
 */
using UnityEngine;

/// <summary>
/// 模块公用方法
/// </summary>
public class ModuleUtil
{
    /// <summary>
    /// 世界地图上城池节点的名字带城池id 取名字里最后一段数字
    /// </summary>
    public static int GetTownIdByName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return 0;
        }
        // Scans back past trailing non-digits to the last digit, then back over that digit run;
        // e.g. "town_12_node" yields 12 and "town" yields 0.
        int end = name.Length - 1;
        while (end >= 0 && !char.IsDigit(name[end]))
        {
            end--;
        }
        if (end < 0)
        {
            return 0;
        }
        int start = end;
        while (start > 0 && char.IsDigit(name[start - 1]))
        {
            start--;
        }
        // A digit run too long for int parses to 0 through IntParse.
        return GameUtil.IntParse(name.Substring(start, end - start + 1));
    }

    /// <summary>
    /// 配置id属于哪种生物 主公表 npc表 其余为怪物
    /// </summary>
    public static ECreatureType GetECreatureType(int cfgId)
    {
        // The leader table is checked first, so an id in both tables counts as player; an id in
        // neither is a monster.
        if (ConfigManager.Ins.Get<LeaderConfigVo>(cfgId) != null)
        {
            return ECreatureType.player;
        }
        if (ConfigManager.Ins.Get<NpcConfigVo>(cfgId) != null)
        {
            return ECreatureType.npc;
        }
        return ECreatureType.monster;
    }

    /// <summary>
    /// 地图拖动的偏移限制在 [min, 0] 之间 (min为地图能移动到的最小偏移 分量都不大于0)
    /// </summary>
    public static Vector2 CorrectMapOffsetMapPos(Vector2 pos, Vector2 min)
    {
        // e.g. with min (-500,-300), the offset (20,-400) becomes (0,-300).
        float x = pos.x;
        float y = pos.y;
        if (x > 0f)
        {
            x = 0f;
        }
        else if (x < min.x)
        {
            x = min.x;
        }
        if (y > 0f)
        {
            y = 0f;
        }
        else if (y < min.y)
        {
            y = min.y;
        }
        return new Vector2(x, y);
    }
}
