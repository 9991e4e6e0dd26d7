/// <summary>
/// 一条显示中的聊天: 服务器的信息 + 显示用的附加数据
/// </summary>
public class ChatVo
{
    public ChatMessageVo messageVo;
    /// <summary>
    /// 系统信息的提示配置 (chatTipId), 没有则为null
    /// </summary>
    public ChatTipConfigVo chatTipConfigVo;
    /// <summary>
    /// 与同频道上一条相隔超过 ChatShowTimeInterval 秒时显示时间
    /// </summary>
    public bool includeTime;

    public ChatVo(ChatMessageVo chatMessageVo)
    {
        messageVo = chatMessageVo;
        if (chatMessageVo.chatTipId > 0)
        {
            chatTipConfigVo = ConfigManager.Ins.Get<ChatTipConfigVo>(chatMessageVo.chatTipId);
        }
    }
}
