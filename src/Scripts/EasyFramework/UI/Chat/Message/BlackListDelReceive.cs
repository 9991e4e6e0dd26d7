/// <summary>
/// Handles a confirmed removal: the role id leaves ChatData's blacklist, then ChatBlacklistMediator
/// refreshes; chats removed earlier stay gone.
/// </summary>
public class BlackListDelReceive : BaseReceive
{
    public BlackListDelReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BlackListDelMessageVo blackListDelMessageVo = baseMessageVo as BlackListDelMessageVo;

        ChatData.Ins.DelBlacklist(blackListDelMessageVo.roleId);
        MediatorManager.Ins.GetBaseMediator<ChatBlacklistMediator>().RefreshBlacklist();
    }
}
