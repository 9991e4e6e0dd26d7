/// <summary>
/// HadSignState is 0 and is the default; NoAchieveState is 3.
/// </summary>
public enum MonthLoginItemState
{
    HadSignState = 0,//该步骤已经签到
    ResignState = 1,//补签状态
    CurSignState = 2,//当日领取状态
    NoAchieveState = 3,//未达到状态
}
