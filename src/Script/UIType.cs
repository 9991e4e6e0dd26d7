//军旗界面的层次(同eMediatorDepth), SetFix用
public enum UIType
{
    /// <summary>
    /// Flag window members mirror the matching eMediatorDepth values by int cast.
    /// </summary>
    FlagInfoMediator = (int)eMediatorDepth.FlagInfoMediator,
    FlagGainMediator = (int)eMediatorDepth.FlagGainMediator,
}
