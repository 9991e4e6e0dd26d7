//界面的层次(同eMediatorDepth), SetFix用
public static class Layer
{
    /// <summary>
    /// Same depth as WorldMapMediator in eMediatorDepth, taken by int cast.
    /// </summary>
    public const int PopUI2 = (int)eMediatorDepth.WorldMapMediator;
}
