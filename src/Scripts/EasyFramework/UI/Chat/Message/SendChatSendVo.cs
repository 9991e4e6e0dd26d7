/// <summary>
/// 发送聊天信息 (600003)
/// </summary>
public class SendChatSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int chatType;
    /// <summary>
    /// 私聊对象, 其它频道为0
    /// </summary>
    [MessageMember(2)]
    public long receiveRoleId;
    [MessageMember(3)]
    public string sendText;
}
