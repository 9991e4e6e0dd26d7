/// <summary>
/// When a sent chat is confirmed, adds that chat to ChatData first, then tells ChatMediator the
/// send succeeded.
/// </summary>
public class SendChatReceive : BaseReceive
{
    public SendChatReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        SendChatMessageVo sendChatMessageVo = baseMessageVo as SendChatMessageVo;

        ChatData.Ins.AddChat(sendChatMessageVo.chat);
        MediatorManager.Ins.GetBaseMediator<ChatMediator>().SendChatSuccess();
    }
}
