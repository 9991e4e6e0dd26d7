/// <summary>
/// On a successful push, casts the message and adds its single chat to ChatData through AddChat.
/// </summary>
public class PushChatDataReceive : BaseReceive
{
    public PushChatDataReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushChatDataMessageVo pushChatDataMessageVo = baseMessageVo as PushChatDataMessageVo;

        ChatData.Ins.AddChat(pushChatDataMessageVo.chat);
    }
}
