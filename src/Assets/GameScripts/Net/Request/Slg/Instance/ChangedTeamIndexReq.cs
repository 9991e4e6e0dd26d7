/// <summary>
/// Swaps two generals in the instance team. The request carries the two positions. The response
/// carries each position with the general type now in it, and the receiver writes both into
/// InstanceData with one UpdateInstanceGeneral call per position. Both slots come from the server's
/// response, not from the request.
/// </summary>
public class ChangedTeamIndexReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int index1; //目标武将a在队伍中的位置
    [MessageMemberAttribute(2)]
    public int index2;//目标武将b在队伍中的位置

    public ChangedTeamIndexReqSendVo()
    {
        
    }
}

public class ChangedTeamIndexRespMessageVo : BaseMessageVo
{
	[MessageMemberAttribute(1)]
    public int index1; //目标武将a在队伍中的位置
    [MessageMemberAttribute(2)]
    public int generalType1;//武将a类型 c_officer表的编号
	
	[MessageMemberAttribute(3)]
    public int index2; //目标武将b在队伍中的位置
    [MessageMemberAttribute(4)]
    public int generalType2;//武将b类型 c_officer表的编号

    public ChangedTeamIndexRespMessageVo()
    {
        
    }
}

public class ChangedTeamIndexRespReceive : BaseReceive
{
    public ChangedTeamIndexRespReceive()
	{
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        ChangedTeamIndexRespMessageVo changedTeamIndexRespMessageVo = baseMessageVo as ChangedTeamIndexRespMessageVo;
        InstanceData.Ins.UpdateInstanceGeneral(changedTeamIndexRespMessageVo.index1, changedTeamIndexRespMessageVo.generalType1);
        InstanceData.Ins.UpdateInstanceGeneral(changedTeamIndexRespMessageVo.index2, changedTeamIndexRespMessageVo.generalType2);
    }
}
