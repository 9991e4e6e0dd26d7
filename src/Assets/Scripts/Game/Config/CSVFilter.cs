/*
 * Holds the fixed list of config table names that loading goes through and hands out a fresh copy
 * on each request.
 */
using System.Collections.Generic;

/// <summary>
/// 要加载的配置表 (ResInitMgr.Init 逐个 BundleManager.LoadConfig(PathUtil.GetConfigRelativePath(表名)))
/// 表名 = 配置类名去掉 "ConfigVo" (见 ConfigManager); 只列代码读取 (ConfigManager.Get/GetList) 的表, 外加语言表
/// </summary>
public class CSVFilter
{
    public static readonly CSVFilter Ins = new CSVFilter();

    /// <summary>
    /// The order here is the order of the returned list.
    /// </summary>
    private static readonly string[] CONFIG_NAMES =
    {
        "Achieve", "AchievePoint", "Action", "Activity", "ActivityDescribe", "ActivityReward", "Assistant",
        "AtkWall", "Att", "Battlefield", "Buff", "BuildEvent", "Building", "BuildingArmy", "BuildingBanquet",
        "BuildingDepartment", "BuildingFirm", "BuildingForging", "BuildingInn", "BuildingMarketFarm",
        "BuildingMilitary", "BuildingPub", "BuildingStele", "BuildingTechnology", "BuildingWarehouse",
        "ChainQuest", "ChatTip", "CityWall", "Conquer", "CurConfig", "DamageEffect", "Equip", "EquipLevel",
        "EquipReinforce", "EquipSuit", "ErrorCode", "Event", "EventRandom", "Expedition", "ExpeditionField",
        "Fetter", "Fighting", "Flag", "Gem", "GrainPrinting", "Guard", "GuardUnlock", "Guide", "GuideStep",
        "GuideWar", "Handbook", "Help", "Instance", "InstanceBrush", "InstanceMainTask", "InstanceType",
        "InstanceWar", "InstanceWarType", "Item", "Language", "Leader", "MainQuest", "Military", "Missile",
        "Monster", "MonthCard", "Npc", "PlayersLevel", "PrestigeShop", "Production", "Questionnaire",
        "RandomName", "Recharge", "Recruit", "Reputation", "Salary", "SignAccumulate", "Signmonthly", "Skill",
        "Strategics", "SysUnLock", "SystemOpen", "Tips", "Town", "Treasure", "Vip", "WheelDisc", "WorldWar",
    };

    /// <summary>
    /// 所有配置表的表名 (每次新列表)
    /// </summary>
    public List<string> GetConfigList()
    {
        // A new list is built per call, so a caller that removes names as it loads them cannot
        // change CONFIG_NAMES or what later calls return.
        return new List<string>(CONFIG_NAMES);
    }
}
