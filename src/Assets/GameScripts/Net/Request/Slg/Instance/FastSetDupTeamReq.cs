/// <summary>
/// Asks the server to fill the instance team automatically. The request has no fields. The
/// response's full team array goes to the array overload of InstanceData.UpdateInstanceGeneral, the
/// same one used by GetDupTeamResp.
/// </summary>
public class FastSetDupTeamReqSendVo : BaseSendVo
{
    public FastSetDupTeamReqSendVo()
    {
        
    }
}

public class FastSetDupTeamRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int[] team;

    public FastSetDupTeamRespMessageVo()
    {
        
    }
}

public class FastSetDupTeamRespReceive : BaseReceive
{
    public FastSetDupTeamRespReceive()
	{
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        FastSetDupTeamRespMessageVo fastSetDupTeamRespMessageVo = baseMessageVo as FastSetDupTeamRespMessageVo;
        InstanceData.Ins.UpdateInstanceGeneral(fastSetDupTeamRespMessageVo.team);
    }
}
