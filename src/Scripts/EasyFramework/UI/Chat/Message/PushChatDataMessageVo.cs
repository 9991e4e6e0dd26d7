/// <summary>
/// 推送聊天信息 (600006)
/// </summary>
public class PushChatDataMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public ChatMessageVo chat;
}
