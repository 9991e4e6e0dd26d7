/// <summary>
/// 获取聊天信息 (600001): 连上聊天服务器后取各频道最近的聊天
/// </summary>
public class GetChatsSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long roleId;
    [MessageMember(2)]
    public int camp;
}
