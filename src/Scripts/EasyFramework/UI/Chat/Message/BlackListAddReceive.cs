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
    }
}
