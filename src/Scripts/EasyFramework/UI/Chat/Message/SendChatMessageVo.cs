/// <summary>
/// 发送聊天信息 (600004): 发出的那条聊天
/// </summary>
public class SendChatMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public ChatMessageVo chat;
}
