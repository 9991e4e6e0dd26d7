//界面的层次(同eMediatorDepth), SetFix用
public static class WinPos
{
    /// <summary>
    /// Both constants hold eMediatorDepth values for SevenDayActivityMediator and SignMediator.
    /// </summary>
    public const int SevenDayWinPos = (int)eMediatorDepth.SevenDayActivityMediator;
    public const int SignWinPos = (int)eMediatorDepth.SignMediator;
}
