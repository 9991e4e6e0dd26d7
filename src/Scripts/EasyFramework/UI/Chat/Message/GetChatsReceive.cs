/// <summary>
/// On a successful reply, casts the message and hands its chat list to ChatData.UpdateChats.
/// </summary>
public class GetChatsReceive : BaseReceive
{
    public GetChatsReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetChatsMessageVo getChatsMessageVo = baseMessageVo as GetChatsMessageVo;

        ChatData.Ins.UpdateChats(getChatsMessageVo.chats);
    }
}
