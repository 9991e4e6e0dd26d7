/// <summary>
/// Defines the empty retreat request sent by ExpeditionData.SendRetreatReq, and its reply. The
/// reply handler stores the returned expedition info and then the returned resources.
/// </summary>
public class RetreatReqSendVo : BaseSendVo
{
}

public class RetreatRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public ExpedInfoMessageVo ei;
    [MessageMemberAttribute(2)]
    public ResourceMessageVo resource;
}

public class RetreatRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        RetreatRespMessageVo messageVo = baseMessageVo as RetreatRespMessageVo;
        ExpeditionData.Ins.UpdateCurExpedInfo(messageVo.ei);
        ResourceData.Ins.UpdateResource(messageVo.resource);
    }
}
