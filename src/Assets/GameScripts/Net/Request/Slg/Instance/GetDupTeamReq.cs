/// <summary>
/// Fetches the current instance team. The request has no fields, and the response's team array goes
/// to the array overload of InstanceData.UpdateInstanceGeneral.
/// </summary>
public class GetDupTeamReqSendVo : BaseSendVo
{
    public GetDupTeamReqSendVo()
    {
        
    }
}

public class GetDupTeamRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int[] team;

    public GetDupTeamRespMessageVo()
    {
        
    }
}

public class GetDupTeamRespReceive : BaseReceive
{
    public GetDupTeamRespReceive()
	{
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        GetDupTeamRespMessageVo getDupTeamRespMessageVo = baseMessageVo as GetDupTeamRespMessageVo;
        InstanceData.Ins.UpdateInstanceGeneral(getDupTeamRespMessageVo.team);
    }
}
