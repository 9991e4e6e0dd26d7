//武将装备/宝石子界面的层次(同eMediatorDepth), SetFix用
public static class CommonUIType
{
    /// <summary>
    /// Constants copy eMediatorDepth values, so editing eMediatorDepth moves these panels too.
    /// </summary>
    public const int CommonPanel = (int)eMediatorDepth.GeneralEquipReinforceMediator;
    public const int CommonSmallPanel = (int)eMediatorDepth.GeneralGemInMediator;
}
