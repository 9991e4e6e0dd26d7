/// <summary>
/// 月卡状态, 即 MonthCardMessageVo.stats (-1 未购买, 0 未领取, 1 领取过)
/// </summary>
public enum MonthCardState
{
    Receiving = 0,  //今日可领取(未领取)
}
