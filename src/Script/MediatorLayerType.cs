//界面的层次(同eMediatorDepth), SetFix用
public enum MediatorLayerType
{
    /// <summary>
    /// FLOAT_PANEL and GAME_SHOW take the RechargeMediator and RankMediator depths from
    /// eMediatorDepth.
    /// </summary>
    FLOAT_PANEL = (int)eMediatorDepth.RechargeMediator,
    GAME_SHOW = (int)eMediatorDepth.RankMediator,
}
