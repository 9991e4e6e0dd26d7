/// <summary>
/// Handles a successful player-info reply: casts the message to ChatUserInfoMessageVo and passes it
/// to the ChatRoleInfoMediator's ShowUserInfo.
/// </summary>
public class ChatUserInfoReceive : BaseReceive
{
    public ChatUserInfoReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ChatUserInfoMessageVo chatUserInfoMessageVo = baseMessageVo as ChatUserInfoMessageVo;

        MediatorManager.Ins.GetBaseMediator<ChatRoleInfoMediator>().ShowUserInfo(chatUserInfoMessageVo);
    }
}
