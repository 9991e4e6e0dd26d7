/// <summary>
/// Values are 131 and 132; no member is 0.
/// </summary>
public enum MonthCardType
{
    MonthType = 131,    // 月卡
    LongType = 132      // 终身卡
}
