//界面的层次(同eMediatorDepth), 界面构造时传给BaseMediator
public static class MediatorConst
{
    /// <summary>
    /// Guide window depths come straight from eMediatorDepth, so the two never differ.
    /// </summary>
    public const int GuideMediator = (int)eMediatorDepth.GuideMediator;
    public const int GuideInstanceMediator = (int)eMediatorDepth.GuideInstanceMediator;
}
