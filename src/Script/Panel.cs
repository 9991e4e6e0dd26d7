//系统层界面的层次(同eMediatorDepth), SetFix用
public static class Panel
{
    public enum PanelEnum
    {
        /// <summary>
        /// Members take the CloudMediator, ConnectMediator and FrontgroundMediator depths from
        /// eMediatorDepth.
        /// </summary>
        cloud = (int)eMediatorDepth.CloudMediator,
        connect = (int)eMediatorDepth.ConnectMediator,
        fg = (int)eMediatorDepth.FrontgroundMediator,
    }
}
