/// <summary>
/// 常量表(CurConfigConfigVo)的id
/// </summary>
public class CurConfig
{
    /// <summary>
    /// 起义取旗开放的世界等级
    /// </summary>
    public const int QiYeQuQiShiJie = 9001;
}

/// <summary>
/// 常量表(CurConfigConfigVo)的id 主城事件部分
/// </summary>
public enum ECurConfigKey
{
    /// <summary>
    /// 每天可手动刷新事件的次数
    /// </summary>
    everydayfreshtime = 8601,
    /// <summary>
    /// 手动刷新事件的花费 次数|金币;次数|金币 (8602 is the events' refresh time in minutes, 8603 the refresh interval:
    /// BuildingMediator, MenuMediator, MainCityBuildEventMediator)
    /// </summary>
    freshcostvalue = 8604,
    /// <summary>
    /// 每天可完成事件的上限
    /// </summary>
    finisheventmax = 8605,
}
