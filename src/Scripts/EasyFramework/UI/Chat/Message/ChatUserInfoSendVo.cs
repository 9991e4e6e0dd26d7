/// <summary>
/// 聊天玩家信息 (600007)
/// </summary>
public class ChatUserInfoSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long roleId;
}
