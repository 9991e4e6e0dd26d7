//界面的层次(同eMediatorDepth), SetFix用
public static class panelIDEnum
{
    /// <summary>
    /// MonthCard holds the MonthCardMediator depth from eMediatorDepth, cast to int.
    /// </summary>
    public const int MonthCard = (int)eMediatorDepth.MonthCardMediator;
}
