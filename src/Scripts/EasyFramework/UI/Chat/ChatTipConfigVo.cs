/// <summary>
/// 聊天系统信息提示配置 (id = ChatMessageVo.chatTipId)
/// </summary>
public class ChatTipConfigVo : BaseConfigVo
{
    /// <summary>
    /// 显示类型: 1传闻 2国家事件 3系统信息
    /// </summary>
    public int view;
    /// <summary>
    /// 信息后附加的链接文字
    /// </summary>
    public string linktext;
}
