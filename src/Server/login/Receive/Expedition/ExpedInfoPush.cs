/// <summary>
/// Carries a pushed expedition info record. The handler passes it straight to ExpeditionData, which
/// stores or merges it and then calls its info delegate.
/// </summary>
public class ExpedInfoPushMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public ExpedInfoMessageVo ei;
}

public class ExpedInfoPushReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ExpedInfoPushMessageVo messageVo = baseMessageVo as ExpedInfoPushMessageVo;
        ExpeditionData.Ins.UpdateCurExpedInfo(messageVo.ei);
    }
}
