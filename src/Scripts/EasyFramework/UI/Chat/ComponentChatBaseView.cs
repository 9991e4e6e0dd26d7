/// <summary>
/// 聊天界面列表中一条聊天的显示基类 (玩家聊天 / 系统信息)
/// </summary>
public class ComponentChatBaseView : BaseComponentView
{
    public ChatVo chatVo;
    /// <summary>
    /// UpdateInfo 后本条在列表中占的高度
    /// </summary>
    public float componentHeight;

    public virtual void UpdateInfo()
    {
    }
}
