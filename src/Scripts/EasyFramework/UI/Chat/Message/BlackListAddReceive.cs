/// <summary>
/// Handles a confirmed blacklist addition. ChatData stores the role and strips its chats, then the
/// blacklist window refreshes. The chat list is redrawn only while ChatMediator is open.
/// </summary>
public class BlackListAddReceive : BaseReceive
{
    public BlackListAddReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BlackListAddMessageVo blackListAddMessageVo = baseMessageVo as BlackListAddMessageVo;

        ChatData.Ins.AddBlacklist(blackListAddMessageVo.blacklist);
        MediatorManager.Ins.GetBaseMediator<ChatBlacklistMediator>().RefreshBlacklist();
        //打开中的聊天频道去掉他的发言
        if (MediatorManager.Ins.GetBaseMediator<ChatMediator>().IsOpen)
        {
            MediatorManager.Ins.GetBaseMediator<ChatMediator>().RefreshChatList();
        }
    }
}
