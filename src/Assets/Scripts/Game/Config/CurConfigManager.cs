/*
 * Serves the game's tunable constants from the CurConfigConfigVo table, where each row is
 * addressed by a fixed integer id, through one shared Singleton instance. Each public property is
 * bound to one row id. On first read it takes that row's parameter text, parses it as an int,
 * float, string, list, dictionary or array, and stores the result in its private backing field for
 * later reads. Scalar properties go through GetInt, GetFloat or GetString, which treat the field's
 * default value as "not loaded yet". The collection properties split the semicolon-separated text
 * themselves. Nothing is loaded up front, so ConfigManager must already be able to serve the table
 * when a property is first read. GetCurCurConfigValue and GetCurConfigValue read any row by id
 * without storing the result.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// Every backing field below starts at 0, 0f or null and is written only by its matching property.
/// A value therefore stays unloaded until someone reads that property, and nothing here ever clears
/// it again.
/// </summary>
public class CurConfigManager : Singleton<CurConfigManager>
{
    /***************** 400 级建筑功能部分 ***********************/
    // 强武将开放等级
    private int fourthGeneralOpenLevel;
    // 超强武将开放等级
    private int fifthGeneralOpenLevel;
    // 银币容器上限
    private int silverCapacity;
    // 排行榜开放玩家等级
    private int rankOpenPlayerLevel;
    // 内政开放玩家等级
    private int buildOpenPlayerLevel;
    // 任务开放玩家等级
    private int taskOpenPlayerLevel;
    // 背包开放玩家等级
    private int backpackOpenPlayerLevel;
    // 酒馆开放玩家等级
    private int tavernOpenPlayerLevel;
    // 祭坛开放玩家等级
    private int sacrificeOpenPlayerLevel;
    // 武将开放玩家等级
    private int generalOpenPlayerLevel;
    // 被协助冷却时间
    private int seekHelpCd;
    // 天下开放玩家等级
    private int worldOpenPlayerLevel;
    // 精力开放玩家等级
    private int vitalityOpenPlayerLevel;


    /***************** 500 级战斗功能部分 ***********************/

    // 玩家作为进攻方时每场战斗允许上阵的武将总数上限（3星城池）
    private int atkPlayerStar0TotalGeneralMaxCount;
    // 玩家作为进攻方时每场战斗允许上阵的武将总数上限（4星城池）
    private int atkPlayerStar1TotalGeneralMaxCount;
    // 玩家作为进攻方时每场战斗允许上阵的武将总数上限（5星城池）
    private int atkPlayerStar2TotalGeneralMaxCount;
    // 玩家作为防守方时每场战斗允许上阵的武将总数上限
    private int defPlayerTotalGeneralMaxCount;
    // 玩家作为进攻方时每次攻城允许上阵的武将数上限
    private int atkPlayerSingleGeneralMaxCount;
    // 玩家作为防守方时每次攻城允许上阵的武将数上限
    private int defPlayerSingleGeneralMaxCount;
    // 良将怒气上限
    private int maxAnger;
    //良将发技能时需要的怒气
    private int skillAnger;

    /***************** 700 级城市部分 ***********************/
    // 主公在0星城池驻守时，获得经验降低的比例
    private float cityStar0ExpRate;
    // 主公在1星城池驻守时，获得经验降低的比例
    private float cityStar1ExpRate;
    // 主公在2星城池驻守时，获得经验降低的比例
    private float cityStar2ExpRate;
    // 贤主府开启所需的vip等级
    private int autoDispatchOpenVipLevel;

    /***************** 800 级道具部分 ***********************/
    // 宝石功能开放玩家等级
    private int gemOpenPlayerLevel;
    // 装备功能开放玩家等级
    private int equipOpenPlayerLevel;
    // 兵书功能开放玩家等级
    private int strategicsOpenPlayerLevel;
    // 将旗功能开放玩家等级
    private int flagOpenPlayerLevel;

    /***************** 900 ~ 1000 级武将部分 ***********************/
    // 武将效忠功能开放的武将等级
    private int generalLoyalOpenGeneralLevel;
    // 武将基础效忠
    private int generalBaseMaxLoyal;

    /***************** 1000 ~ 1100 级武将栏部分 ***********************/
    // 将魂解雇返还的系数 1
    private int relieveGrantParam;

    /***************** 1200 级强化部分 ***********************/
    // 白卡强化上限
    private int rare1ReinforceLimit;
    // 绿卡强化上限
    private int rare2ReinforceLimit;
    // 蓝卡强化上限
    private int rare3ReinforceLimit;
    // 紫卡强化上限
    private int rare4ReinforceLimit;
    // 橙卡强化上限
    private int rare5ReinforceLimit;
    // 红卡强化上限
    private int rare6ReinforceLimit;

    /***************** 1500 级招将部分 ***********************/
    // 绿将开放等级
    private int greenGeneralOpenLevel;
    // 蓝将开放等级
    private int blueGeneralOpenLevel;
    // 紫将开放等级
    private int purpleGeneralOpenLevel;
    // 橙将开放等级
    private int orangeGeneralOpenLevel;
    // 红将开放等级
    private int redGeneralOpenLevel;
    // 酒馆单抽基础价格
    private int recruitTavernBaseCost;
    // 宴席单抽基础价格
    private int recruitBanquetBaseCost;
    // 高级招将价格
    private int recruitAdvancedCost;
    // 宴席招将开放玩家等级
    private int banquetOpenPlayerLevel;
    // 城内武将府内容
    private string generalRobContentText;
    // 高级招将琴师特效
    private List<int> advanceRecruitLeaderIdList;
    // 祭坛招将说明
    private string recruitExplain;
    // 赠送接口的文武将府讲话 无连武将情况下
    private List<string> giftRecruitGeneralSayList;
    // 绿将开启文武将府内容
    private string greenGeneralUnlockContentText;
    // 蓝将开启文武将府内容
    private string blueGeneralUnlockContentText;
    // 紫将开启文武将府内容
    private string purpleGeneralUnlockContentText;
    // 橙将开启文武将府内容
    private string orangeGeneralUnlockContentText;
    // 红将开启文武将府内容
    private string redGeneralUnlockContentText;

    /***************** 2000 级农田部分 ***********************/
    // 食邑功能开放玩家等级
    private int fiefOpenPlayerLevel;

    /***************** 2500 级商店部分 ***********************/
    //勇者伤害加成系数
    private float braveAddDamageRate;

    /***************** 3100 级聊天部分 ***********************/
    private int chatSystemQueueCount;
    private int chatShowTimeInterval;
    private int chatWorldCountryQueueCount;
    private int chatPrivateQueueCount;
    private int maxBlacklistCount;
    private int maxMarqueeQueueCount;

    /***************** 3200 级经验系统 ***********************/
    // 历练开放玩家等级
    private int instanceOpenPlayerLevel;
    // 擂台领取经验倍率
    private Dictionary<int, float> dicLevelDif_ArenaExpRate;
    // 玩家60级开始计算领取的擂台经验倍率
    private int initArenaExpLevel;
    // 擂台倍率开放玩家等级
    private int arenaExpRateOpenPlayerLevel;


    /***************** 3300 级项目部分 ***********************/
    // 镇守功能开始时间-世界等级
    private int guardOpenWorldLevel;
    // 镇守功能开始时间-玩家等级
    private int guardOpenPlayerLevel;
    // 镇守关卡开放时长
    private int[] guardDurationArr = null;
    // 镇守三档开放时长vip等级
    private int guardThirdDurationVipLevel;
    // 镇守倒计时后展示展示收获多久
    private int guardShowAwardSeconds;
    // 说服 成本值
    private float guardCostParm;

    /***************** 3500 级战力系数部分 ***********************/
    // 武将物攻/物防=指挥
    private float fightingCommanderParam;
    // 武将当前总属性*对应系数
    private float fightingScaleRate;
    // 酒对应的系数值
    private float fightingWineValue;
    // 指挥对应的系数值
    private float fightingCommanderValue;
    // 武将技能*对应系数
    private float fightingStrategicsParam;
    // 良将技能 * 对应系数
    private float fightingAngerStrategicsParam;
    // 总血量 * 对应系数
    private float fightingHpParam;


    /***************** 3600 级征讨部分 ***********************/
    // 征伐功能开放玩家等级
    private int expeditionOpenPlayerLevel;

    /***************** 4100 级阵营部分 ***********************/
    // 魏阵营简介配置
    private string weiCampDesc;
    // 蜀阵营简介配置
    private string shuCampDesc;
    // 吴阵营简介配置
    private string wuCampDesc;
    // 推荐阵营奖励
    private List<ShowItemMessageVo> recommendCampReward;
    // 非推荐阵营文本提示
    private string disrecommendText;

    /***************** 4500 级天命部分 ***********************/
    // 锦囊功能 1元补充武将时 武将出现间隔时间
    private int generalSupplyOneGoldSeconds;

    /***************** 4600 级副官部分 ***********************/
    // 副官功能开放玩家等级
    private int assistantOpenPlayerLevel;
    // 副官提示间隔
    private int assistantTipsInterval;
    // 副官提示间隔-单次飘多少次
    private int assistantTipsSingle;

    /***************** 4900 级玩法部分 ***********************/
    // 初始建筑队列数
    private int initBuildCount;
    // 增加建筑队列-玩家等级
    private int addBuildCountPlayerLevel;
    // 增加建筑队列-VIP等级
    private int addBuildCountVipLevel;

    /***************** 5000 级活动部分 ***********************/
    // 活动功能开放玩家等级
    private int activityOpenPlayerLevel;

    /***************** 7000 领土部分 ***********************/
    // 将旗大小对应的玩家等级 0~4级
    private List<float> playerFlagScaleList;

    /***************** 8300 文印部分 ***********************/
    // 文印功能开放玩家等级
    private int wenYinOpenPlayerLevel;

    /***************** 8600 主城部分 ***********************/
    //主城事件类活动开放玩家等级
    private int mainCityEventOpenPlayerLevel;

    /***************** 8200 领土提醒部分 ***********************/
    // 领土提醒完全显示时间
    private int flagTipsHideInterval;
    // 领土提醒完全隐藏时间
    private int flagTipsKeepInterval;
    /***************** 5100 成就部分 ***********************/
    // 成就功能开放玩家等级
    private int achieveOpenLevel;
    /***************** 1700 战力部分 ***********************/
    //战力系数 每多少战斗力
    private float equipScoreCoefficient;
    /// <summary>
    /// Lazily fills a string backing field. While param is null or empty, it looks up row
    /// curConfigId and writes that row's parameter into the caller's field through ref, so the next
    /// read skips the lookup. The returned value is the field itself, which can still be null when
    /// the row is missing.
    /// </summary>
    private static string GetString(ref string param, int curConfigId)
    {
        if (string.IsNullOrEmpty(param))
        {
            CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(curConfigId);
            if (configVo != null)
            {
                // parameter is resolved by GetStrByType across the four language columns. Because
                // nothing resets the field, the text chosen at first read is kept for the rest of
                // the instance's life. A row whose parameter is empty leaves the field empty, so
                // the lookup repeats on every read.
                param = configVo.parameter;
            }
            else
            {
                // A missing row leaves the field untouched, so each later read looks the row up
                // again and logs this error again.
                LogUtil.LogError_sys("CurConfigConfigVo not found : id = " + curConfigId, false);
            }
        }
        return param;
    }

    /// <summary>
    /// The value 0 doubles as the "not loaded" marker. For example, the first read of SkillAnger
    /// finds skillAnger == 0, loads row 212, and if its parameter parses to 50 it stores 50, so
    /// later reads return 50 with no lookup. A row that really holds 0 is looked up and parsed on
    /// every read, and a missing row logs an error each time and returns 0.
    /// </summary>
    private static int GetInt(ref int param, int curConfigId)
    {
        if (param == 0)
        {
            CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(curConfigId);
            if (configVo != null)
            {
                // The number is parsed from the language-resolved parameter, so numeric rows need
                // the value present in whichever column GetStrByType selects.
                param = GameUtil.IntParse(configVo.parameter);
            }
            else
            {
                LogUtil.LogError_sys("CurConfigConfigVo not found : id = " + curConfigId, false);
            }
        }
        return param;
    }

    /// <summary>
    /// Float counterpart of GetInt. Whether the field counts as not loaded is decided by
    /// GameUtil.EqualsFloat against 0f rather than by ==. A configured value that EqualsFloat
    /// treats as zero is therefore re-read and re-parsed on every access, and a missing row logs
    /// and returns the current field.
    /// </summary>
    private static float GetFloat(ref float param, int curConfigId)
    {
        if (GameUtil.EqualsFloat(param, 0f))
        {
            CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(curConfigId);
            if (configVo != null)
            {
                param = GameUtil.FloatParse(configVo.parameter);
            }
            else
            {
                LogUtil.LogError_sys("CurConfigConfigVo not found : id = " + curConfigId, false);
            }
        }
        return param;
    }



    /***************** 400 级建筑功能部分 ***********************/
    // 强武将开放等级
    public int FourthGeneralOpenLevel { get { return GetInt(ref fourthGeneralOpenLevel, 102); } }
    // 超强武将开放等级
    public int FifthGeneralOpenLevel { get { return GetInt(ref fifthGeneralOpenLevel, 103); } }
    // 银币容器上限
    public int SilverCapacity { get { return GetInt(ref silverCapacity, 109); } }
    // 排行榜开放玩家等级
    public int RankOpenPlayerLevel { get { return GetInt(ref rankOpenPlayerLevel, 113); } }
    // 内政开放玩家等级
    public int BuildOpenPlayerLevel { get { return GetInt(ref buildOpenPlayerLevel, 114); } }
    // 任务开放玩家等级
    public int TaskOpenPlayerLevel { get { return GetInt(ref taskOpenPlayerLevel, 115); } }
    // 背包开放玩家等级
    public int BackpackOpenPlayerLevel { get { return GetInt(ref backpackOpenPlayerLevel, 116); } }
    // 酒馆开放玩家等级
    public int TavernOpenPlayerLevel { get { return GetInt(ref tavernOpenPlayerLevel, 117); } }
    // 祭坛开放玩家等级
    public int SacrificeOpenPlayerLevel { get { return GetInt(ref sacrificeOpenPlayerLevel, 118); } }
    // 武将开放玩家等级
    public int GeneralOpenPlayerLevel { get { return GetInt(ref generalOpenPlayerLevel, 119); } }
    // 被协助冷却时间
    public int SeekHelpCd { get { return GetInt(ref seekHelpCd, 121); } }
    // 天下开放玩家等级
    public int WorldOpenPlayerLevel { get { return GetInt(ref worldOpenPlayerLevel, 124); } }
    // 精力开放玩家等级
    public int VitalityOpenPlayerLevel { get { return GetInt(ref vitalityOpenPlayerLevel, 126); } }



    /***************** 500 级战斗功能部分 ***********************/

    // 玩家作为进攻方时每场战斗允许上阵的武将总数上限（3星城池）
    public int AtkPlayerStar0TotalGeneralMaxCount { get { return GetInt(ref atkPlayerStar0TotalGeneralMaxCount, 203); } }
    // 玩家作为进攻方时每场战斗允许上阵的武将总数上限（4星城池）
    public int AtkPlayerStar1TotalGeneralMaxCount { get { return GetInt(ref atkPlayerStar1TotalGeneralMaxCount, 204); } }
    // 玩家作为进攻方时每场战斗允许上阵的武将总数上限（5星城池）
    public int AtkPlayerStar2TotalGeneralMaxCount { get { return GetInt(ref atkPlayerStar2TotalGeneralMaxCount, 205); } }
    // 玩家作为防守方时每场战斗允许上阵的武将总数上限
    public int DefPlayerTotalGeneralMaxCount { get { return GetInt(ref defPlayerTotalGeneralMaxCount, 206); } }
    // 玩家作为进攻方时每次攻城允许上阵的武将数上限
    public int AtkPlayerSingleGeneralMaxCount { get { return GetInt(ref atkPlayerSingleGeneralMaxCount, 209); } }
    // 玩家作为防守方时每次攻城允许上阵的武将数上限
    public int DefPlayerSingleGeneralMaxCount { get { return GetInt(ref defPlayerSingleGeneralMaxCount, 210); } }
    // 良将怒气上限
    public int MaxAnger { get { return GetInt(ref maxAnger, 211); } }
    //良将发技能时需要的怒气
    public int SkillAnger { get { return GetInt(ref skillAnger, 212); } }

    /***************** 700 级城市部分 ***********************/
    // 主公在0星城池驻守时，获得经验降低的比例
    public float CityStar0ExpRate { get { return GetFloat(ref cityStar0ExpRate, 305); } }
    // 主公在1星城池驻守时，获得经验降低的比例
    public float CityStar1ExpRate { get { return GetFloat(ref cityStar1ExpRate, 306); } }
    // 主公在2星城池驻守时，获得经验降低的比例
    public float CityStar2ExpRate { get { return GetFloat(ref cityStar2ExpRate, 307); } }
    //贤主府开启所需的vip等级
    public int AutoDispatchOpenVipLevel { get { return GetInt(ref autoDispatchOpenVipLevel, 701); } }

    /***************** 800 级道具部分 ***********************/
    // 宝石功能开放玩家等级
    public int GemOpenPlayerLevel { get { return GetInt(ref gemOpenPlayerLevel, 801); } }
    // 装备功能开放玩家等级
    public int EquipOpenPlayerLevel { get { return GetInt(ref equipOpenPlayerLevel, 802); } }
    // 兵书功能开放玩家等级
    public int StrategicsOpenPlayerLevel { get { return GetInt(ref strategicsOpenPlayerLevel, 803); } }
    // 将旗功能开放玩家等级
    public int FlagOpenPlayerLevel { get { return GetInt(ref flagOpenPlayerLevel, 804); } }

    /***************** 900 ~ 1000 级武将部分 ***********************/
    // 武将效忠功能开放的武将等级
    public int GeneralLoyalOpenGeneralLevel { get { return GetInt(ref generalLoyalOpenGeneralLevel, 901); } }
    // 武将基础效忠
    public int GeneralBaseMaxLoyal { get { return GetInt(ref generalBaseMaxLoyal, 1201); } }

    /***************** 1000 ~ 1100 级武将栏部分 ***********************/
    // 将魂解雇返还的系数 1
    public int RelieveGrantParam { get { return GetInt(ref relieveGrantParam, 1208); } }

    /***************** 1200 级强化部分 ***********************/
    // 白卡强化上限
    public int Rare1ReinforceLimit { get { return GetInt(ref rare1ReinforceLimit, 1701); } }
    // 绿卡强化上限
    public int Rare2ReinforceLimit { get { return GetInt(ref rare2ReinforceLimit, 1702); } }
    // 蓝卡强化上限
    public int Rare3ReinforceLimit { get { return GetInt(ref rare3ReinforceLimit, 1703); } }
    // 紫卡强化上限
    public int Rare4ReinforceLimit { get { return GetInt(ref rare4ReinforceLimit, 1704); } }
    // 橙卡强化上限
    public int Rare5ReinforceLimit { get { return GetInt(ref rare5ReinforceLimit, 1705); } }
    // 红卡强化上限
    public int Rare6ReinforceLimit { get { return GetInt(ref rare6ReinforceLimit, 1706); } }

    /***************** 1500 级招将部分 ***********************/
    // 绿将开放等级
    public int GreenGeneralOpenLevel { get { return GetInt(ref greenGeneralOpenLevel, 1802); } }
    // 蓝将开放等级
    public int BlueGeneralOpenLevel { get { return GetInt(ref blueGeneralOpenLevel, 1803); } }
    // 紫将开放等级
    public int PurpleGeneralOpenLevel { get { return GetInt(ref purpleGeneralOpenLevel, 1804); } }
    // 橙将开放等级
    public int OrangeGeneralOpenLevel { get { return GetInt(ref orangeGeneralOpenLevel, 1805); } }
    // 红将开放等级
    public int RedGeneralOpenLevel { get { return GetInt(ref redGeneralOpenLevel, 1806); } }
    // 酒馆单抽基础价格
    public int RecruitTavernBaseCost { get { return GetInt(ref recruitTavernBaseCost, 1807); } }
    // 宴席单抽基础价格
    public int RecruitBanquetBaseCost { get { return GetInt(ref recruitBanquetBaseCost, 1808); } }
    // 高级招将价格
    public int RecruitAdvancedCost { get { return GetInt(ref recruitAdvancedCost, 1809); } }
    // 宴席招将开放玩家等级
    public int BanquetOpenPlayerLevel { get { return GetInt(ref banquetOpenPlayerLevel, 1810); } }
    // 城内武将府内容
    public string GeneralRobContentText { get { return GetString(ref generalRobContentText, 1811); } }
    // 高级招将琴师特效
    public List<int> AdvanceRecruitLeaderIdList
    {
        get
        {
            // Builds the list once from row 1812, read as semicolon-separated integer ids. For
            // example, "3;7;" gives [3, 7]: the empty piece after the trailing ';' is dropped by
            // the check below. The list is assigned before the lookup, so a missing row caches an
            // empty list that is never retried. Callers get the cached list itself, so any changes
            // they make to it persist.
            if (advanceRecruitLeaderIdList == null)
            {
                advanceRecruitLeaderIdList = new List<int>();
                CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(1812);
                if (configVo != null)
                {
                    string[] arr = configVo.parameter.Split(';');
                    foreach (string leaderIdStr in arr)
                    {
                        if (leaderIdStr != string.Empty)
                        {
                            advanceRecruitLeaderIdList.Add(GameUtil.IntParse(leaderIdStr));
                        }
                    }
                }
            }
            return advanceRecruitLeaderIdList;
        }
    }
    // 祭坛招将说明
    public string RecruitExplain { get { return GetString(ref recruitExplain, 1813); } }
    // 赠送接口的文武将府讲话 无连武将情况下
    public List<string> GiftRecruitGeneralSayList
    {
        get
        {
            // Same pattern as the leader id list, over row 1814. Each non-empty piece is kept as
            // raw text in configured order, so a line of speech cannot itself contain ';'. A
            // missing row caches an empty list.
            if (giftRecruitGeneralSayList == null)
            {
                giftRecruitGeneralSayList = new List<string>();
                CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(1814);
                if (configVo != null)
                {
                    string[] arr = configVo.parameter.Split(';');
                    foreach (string str in arr)
                    {
                        if (str != string.Empty)
                        {
                            giftRecruitGeneralSayList.Add(str);
                        }
                    }
                }
            }
            return giftRecruitGeneralSayList;
        }
    }
    // 绿将开启文武将府内容
    public string GreenGeneralUnlockContentText { get { return GetString(ref greenGeneralUnlockContentText, 1815); } }
    // 蓝将开启文武将府内容
    public string BlueGeneralUnlockContentText { get { return GetString(ref blueGeneralUnlockContentText, 1816); } }
    // 紫将开启文武将府内容
    public string PurpleGeneralUnlockContentText { get { return GetString(ref purpleGeneralUnlockContentText, 1817); } }
    // 橙将开启文武将府内容
    public string OrangeGeneralUnlockContentText { get { return GetString(ref orangeGeneralUnlockContentText, 1818); } }
    // 红将开启文武将府内容
    public string RedGeneralUnlockContentText { get { return GetString(ref redGeneralUnlockContentText, 1819); } }


    /***************** 2000 级农田部分 ***********************/
    // 食邑功能开放玩家等级
    public int FiefOpenPlayerLevel { get { return GetInt(ref fiefOpenPlayerLevel, 2014); } }

    /***************** 2500 级商店部分 ***********************/
    //勇者伤害加成系数
    public float BraveAddDamageRate { get { return GetFloat(ref braveAddDamageRate, 2501); } }

    /***************** 3100 级聊天部分 ***********************/
    public int ChatSystemQueueCount { get { return GetInt(ref chatSystemQueueCount, 3100); } }
    public int ChatShowTimeInterval { get { return GetInt(ref chatShowTimeInterval, 3101); } }
    public int ChatWorldCountryQueueCount { get { return GetInt(ref chatWorldCountryQueueCount, 3102); } }
    public int ChatPrivateQueueCount { get { return GetInt(ref chatPrivateQueueCount, 3103); } }
    public int MaxBlacklistCount { get { return GetInt(ref maxBlacklistCount, 3105); } }
    public int MaxMarqueeQueueCount { get { return GetInt(ref maxMarqueeQueueCount, 3106); } }
    /***************** 3200 级经验系统 ***********************/
    // 历练开放玩家等级
    public int InstanceOpenPlayerLevel { get { return GetInt(ref instanceOpenPlayerLevel, 3220); } }
    // 擂台领取经验倍率
    public Dictionary<int, float> DicLevelDifArenaExpRate
    {
        get
        {
            // Built once from row 3221. Pieces are split on ';' and each piece is split on '|'
            // into an int key and a float value. For example, "-14|0.8;-13|0.85" gives {-14: 0.8,
            // -13: 0.85}. Empty pieces are not skipped here, so every piece, including one after a
            // trailing ';', must have the key|value form. Each key may appear only once, because
            // Dictionary.Add throws ArgumentException on a repeat. Row 3221 must exist.
            if (dicLevelDif_ArenaExpRate == null)
            {
                dicLevelDif_ArenaExpRate = new Dictionary<int, float>();
                string configId = ConfigManager.Ins.Get<CurConfigConfigVo>(3221).parameter;
                string[] arrConfigId = configId.Split(';');
                foreach (string _configId in arrConfigId)//-14|0.8
                {
                    string[] arr = _configId.Split('|');
                    int key = GameUtil.IntParse(arr[0]);
                    float val = GameUtil.FloatParse(arr[1]);
                    dicLevelDif_ArenaExpRate.Add(key, val);
                }
            }
            return dicLevelDif_ArenaExpRate;
        }
    }
    // 玩家60级开始计算领取的擂台经验倍率
    public int InitArenaExpLevel { get { return GetInt(ref initArenaExpLevel, 3224); } }
    // 擂台倍率开放玩家等级
    public int ArenaExpRateOpenPlayerLevel { get { return GetInt(ref arenaExpRateOpenPlayerLevel, 3225); } }


    /***************** 3300 级项目部分 ***********************/
    // 镇守功能开始时间-世界等级
    public int GuardOpenWorldLevel { get { return GetInt(ref guardOpenWorldLevel, 3301); } }
    // 镇守功能开始时间-玩家等级
    public int GuardOpenPlayerLevel { get { return GetInt(ref guardOpenPlayerLevel, 3302); } }
    // 镇守关卡开放时长
    public int[] GuardDurationArr
    {
        get
        {
            // Row 3304 must hold exactly three semicolon-separated integers; for example,
            // "30;60;120" becomes {30, 60, 120}. Any other count, or a missing row, leaves the
            // field null. The property then returns null and reads the row again on the next
            // access, so callers have to handle null.
            if (guardDurationArr == null)
            {
                CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(3304);
                if (configVo != null)
                {
                    string[] tempArr = configVo.parameter.Split(';');
                    // This count check is what makes the three fixed indexes below safe to read.
                    if (tempArr.Length == 3)
                    {
                        guardDurationArr = new int[] { GameUtil.IntParse(tempArr[0]),
                            GameUtil.IntParse(tempArr[1]),GameUtil.IntParse(tempArr[2]) };
                    }
                }
            }
            return guardDurationArr;
        }
    }
    // 镇守三档开放时长vip等级
    public int GuardThirdDurationVipLevel { get { return GetInt(ref guardThirdDurationVipLevel, 3308); } }
    // 镇守倒计时后展示展示收获多久
    public int GuardShowAwardSeconds { get { return GetInt(ref guardShowAwardSeconds, 3309); } }
    // 说服 成本值
    public float GuardCostParm { get { return GetFloat(ref guardCostParm, 3312); } }

    /***************** 3500 级战力系数部分 ***********************/

    // 武将物攻/物防=指挥
    public float FightingCommanderParam { get { return GetFloat(ref fightingCommanderParam, 3501); } }
    // 武将当前总属性*对应系数
    public float FightingScaleRate { get { return GetFloat(ref fightingScaleRate, 3502); } }
    // 酒对应的系数值
    public float FightingWineValue { get { return GetFloat(ref fightingWineValue, 3503); } }
    // 指挥对应的系数值
    public float FightingCommanderValue { get { return GetFloat(ref fightingCommanderValue, 3504); } }
    // 武将技能*对应系数
    public float FightingStrategicsParam { get { return GetFloat(ref fightingStrategicsParam, 3505); } }
    // 良将技能 * 对应系数
    public float FightingAngerStrategicsParam { get { return GetFloat(ref fightingAngerStrategicsParam, 3506); } }
    // 总血量 * 对应系数
    public float FightingHpParam { get { return GetFloat(ref fightingHpParam, 3507); } }

    /***************** 3600 级征讨部分 ***********************/
    // 征伐功能开放玩家等级
    public int ExpeditionOpenPlayerLevel { get { return GetInt(ref expeditionOpenPlayerLevel, 3600); } }

    /***************** 4100 级阵营部分 ***********************/
    public string WeiCampDesc { get { return GetString(ref weiCampDesc, 4100); } }
    public string ShuCampDesc { get { return GetString(ref shuCampDesc, 4101); } }
    public string WuCampDesc { get { return GetString(ref wuCampDesc, 4102); } }
    public List<ShowItemMessageVo> RecommendCampReward
    {
        get
        {
            // Parses row 4103 as semicolon-separated itemId|itemNum pairs, one ShowItemMessageVo
            // per pair. For example, "101|5;202|1" gives item 101 with count 5 and item 202 with
            // count 1, in that order. A missing row caches an empty list that is not retried.
            if (recommendCampReward == null)
            {
                recommendCampReward = new List<ShowItemMessageVo>();
                CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(4103);
                if (configVo != null)
                {
                    string[] arr1 = configVo.parameter.Split(';');
                    foreach (string _str in arr1)
                    {
                        if (_str != string.Empty)
                        {
                            string[] arr2 = _str.Split('|');
                            // A piece that doesn't split into exactly two parts, such as "101" or
                            // "1|2|3", is dropped silently instead of being read past its end.
                            if (arr2.Length == 2)
                            {
                                ShowItemMessageVo tempMsgVo = new ShowItemMessageVo();
                                tempMsgVo.itemId = GameUtil.IntParse(arr2[0]);//推荐阵营奖励
                                tempMsgVo.itemNum = GameUtil.IntParse(arr2[1]);
                                recommendCampReward.Add(tempMsgVo);
                            }
                        }
                    }
                }
            }
            return recommendCampReward;
        }
    }
    public string DisrecommendText { get { return GetString(ref disrecommendText, 4106); } }

    /***************** 4500 级天命部分 ***********************/
    // 锦囊功能 1元补充武将时 武将出现间隔时间
    public int GeneralSupplyOneGoldSeconds { get { return GetInt(ref generalSupplyOneGoldSeconds, 4505); } }

    /***************** 4600 级副官部分 ***********************/
    // 副官功能开放玩家等级
    public int AssistantOpenPlayerLevel { get { return GetInt(ref assistantOpenPlayerLevel, 4601); } }
    // 副官提示间隔
    public int AssistantTipsInterval { get { return GetInt(ref assistantTipsInterval, 4610); } }
    // 副官提示间隔-单次飘多少次
    public int AssistantTipsSingle { get { return GetInt(ref assistantTipsSingle, 4611); } }

    /***************** 4900 级玩法部分 *********************** */ 
    // 初始建筑队列数
    public int InitBuildCount { get { return GetInt(ref initBuildCount, 4901); } }
    // 增加建筑队列-玩家等级
    public int AddBuildCountPlayerLevel { get { return GetInt(ref addBuildCountPlayerLevel, 4902); } }
    // 增加建筑队列-VIP等级
    public int AddBuildCountVipLevel { get { return GetInt(ref addBuildCountVipLevel, 4903); } }

    /***************** 5000 级活动部分 ***********************/
    // 活动功能开放玩家等级
    public int ActivityOpenPlayerLevel { get { return GetInt(ref activityOpenPlayerLevel, 5001); } }

    /***************** 7000 领土部分 ***********************/
    // 将旗大小对应的玩家等级 0~4级
    public List<float> PlayerFlagScaleList
    {
        get
        {
            // Row 7001 is parsed as semicolon-separated floats, kept in configured order with
            // empty pieces skipped; for example, "1;1.2;1.5" gives [1, 1.2, 1.5]. A list index is
            // a position in that string. A missing row caches an empty list.
            if (playerFlagScaleList == null)
            {
                playerFlagScaleList = new List<float>();
                CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(7001);
                if (configVo != null)
                {
                    string[] arr = configVo.parameter.Split(';');
                    foreach (string _str in arr)
                    {
                        if (_str != string.Empty)
                        {
                            playerFlagScaleList.Add(GameUtil.FloatParse(_str));
                        }
                    }
                }
            }
            return playerFlagScaleList;
        }
    }

    /***************** 8300 文印部分 ***********************/
    // 文印功能开放玩家等级
    public int WenYinOpenPlayerLevel { get { return GetInt(ref wenYinOpenPlayerLevel, 8301); } }
    /***************** 8600 主城部分 ***********************/
    //主城事件类活动开放玩家等级
    public int MainCityEventOpenPlayerLevel { get { return GetInt(ref mainCityEventOpenPlayerLevel, 8607); } }

    /***************** 8200 领土提醒部分 ***********************/
    // 领土提醒完全显示时间
    public int FlagTipsHideInterval { get { return GetInt(ref flagTipsHideInterval, 8203); } }
    // 领土提醒完全隐藏时间
    public int FlagTipsKeepInterval { get { return GetInt(ref flagTipsKeepInterval, 8202); } }
    
    /***************** 5100 成就部分 ***********************/
    // 成就功能开放玩家等级
    public int AchieveOpenLevel { get { return GetInt(ref achieveOpenLevel, 5100); } }

    /***************** 1700 战力部分 ***********************/
    //战力系数 每多少战斗力
    public float EquipScoreCoefficient { get { return GetFloat(ref equipScoreCoefficient, 1708); } }

    /// <summary>
    /// Reads any row's parameter with no caching, so every call does a fresh lookup. The text is
    /// trimmed, and each literal two-character backslash-n sequence stored in it becomes a real
    /// line break. A missing row returns string.Empty without logging.
    /// </summary>
    public string GetCurCurConfigValue(int id)
    {
        CurConfigConfigVo tempVo = ConfigManager.Ins.Get<CurConfigConfigVo>(id);
        if (tempVo != null)
        {
            return tempVo.parameter.Trim().Replace("\\n", "\n");
        }
        return string.Empty;
    }
    /// <summary>
    /// Parses GetCurCurConfigValue's text as a float. A missing row or an empty parameter gives 0
    /// without calling FloatParse, so a result of 0 can mean either "absent" or "configured as
    /// zero".
    /// </summary>
    public float GetCurConfigValue(int id)
    {
        float val = 0;
        string curCurConfigValue = GetCurCurConfigValue(id);
        if (!string.IsNullOrEmpty(curCurConfigValue))
        {
            val = GameUtil.FloatParse(curCurConfigValue);
        }
        return val;
    }
    // 城墙属性对应的最大破坏值
    private int[] wallDamagedHpArr;
    public int[] WallDamagedHpArr
    {
        get
        {
            // Row 213 is split on ';' with one integer per piece, in order. Empty pieces are not
            // filtered, so the array length equals the number of pieces; for example,
            // "100;200;300" gives {100, 200, 300}. A missing row leaves the field null, and the
            // row is read again on the next access.
            if (wallDamagedHpArr == null)
            {
                CurConfigConfigVo configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(213);
                if (configVo != null)
                {
                    string[] arr = configVo.parameter.Split(';');
                    wallDamagedHpArr = new int[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        wallDamagedHpArr[i] = GameUtil.IntParse(arr[i]);
                    }
                }
            }
            return wallDamagedHpArr;
        }
    }
}
