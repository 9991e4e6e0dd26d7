/// <summary>
/// Places one general into one instance team slot. InstanceChangeTeamMediator sends
/// InstanceData.curSelectInsGeneralIndex together with the chosen general's type. The response
/// repeats the slot and the type, and the receiver writes that single slot through
/// InstanceData.UpdateInstanceGeneral.
/// </summary>
public class SetDupTeamReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int index; //目标武将在队伍中的位置
    [MessageMemberAttribute(2)]
    public int generalType;//武将类型 c_officer表的编号

    public SetDupTeamReqSendVo()
    {
        
    }
}

public class SetDupTeamRespMessageVo : BaseMessageVo
{
	[MessageMemberAttribute(1)]
    public int index; //目标武将在队伍中的位置
    [MessageMemberAttribute(2)]
    public int generalType;//武将类型 c_officer表的编号

    public SetDupTeamRespMessageVo()
    {
        
    }
}

public class SetDupTeamRespReceive : BaseReceive
{
    public SetDupTeamRespReceive()
	{
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        SetDupTeamRespMessageVo setDupTeamRespMessageVo = baseMessageVo as SetDupTeamRespMessageVo;
        InstanceData.Ins.UpdateInstanceGeneral(setDupTeamRespMessageVo.index, setDupTeamRespMessageVo.generalType);
    }
}
