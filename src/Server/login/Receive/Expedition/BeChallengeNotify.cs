/// <summary>
/// Carries a challenge aimed at this player. The handler stores the expedition info and then stores
/// the challenger as the current expedition player, so both are set before the accept window opens.
/// </summary>
public class BeChallengeNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public ExpedPlayerMessageVo defier;
    [MessageMemberAttribute(2)]
    public ExpedInfoMessageVo ei;
}

public class BeChallengeNotifyReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BeChallengeNotifyMessageVo messageVo = baseMessageVo as BeChallengeNotifyMessageVo;
        ExpeditionData.Ins.UpdateCurExpedInfo(messageVo.ei);
        ExpeditionData.Ins.UpdateCurExpedPlayer(messageVo.defier);
        MediatorManager.Ins.GetBaseMediator<ExpeditionAcceptMediator>().Open();
    }
}
