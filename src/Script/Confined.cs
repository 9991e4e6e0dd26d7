//活动界面的层次(同eMediatorDepth), SetFix用
public enum Confined
{
    /// <summary>
    /// Each member equals its eMediatorDepth counterpart through an int cast.
    /// </summary>
    FullScreen = (int)eMediatorDepth.ShopActivityMediator,
    peachSwornReward = (int)eMediatorDepth.PeachSwornRewardMediator,
}
