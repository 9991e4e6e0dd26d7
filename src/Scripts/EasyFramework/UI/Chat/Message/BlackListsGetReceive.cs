/// <summary>
/// Handles the full blacklist reply: ChatData.UpdateBlacklist replaces the stored list, then
/// ChatBlacklistMediator refreshes its view.
/// </summary>
public class BlackListsGetReceive : BaseReceive
{
    public BlackListsGetReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BlackListsGetMessageVo blackListsGetMessageVo = baseMessageVo as BlackListsGetMessageVo;

        ChatData.Ins.UpdateBlacklist(blackListsGetMessageVo.blacklists);
        MediatorManager.Ins.GetBaseMediator<ChatBlacklistMediator>().RefreshBlacklist();
    }
}
