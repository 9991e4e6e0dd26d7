/// <summary>
/// Receives the server's push of the whole instance team as an array and hands it to
/// InstanceData.UpdateInstanceTeamChange, which replaces the local team view.
/// </summary>
public class DuplicateTeamNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int[] team;

    public DuplicateTeamNotifyMessageVo()
    {
        
    }
}

public class DuplicateTeamNotifyReceive : BaseReceive
{
    public DuplicateTeamNotifyReceive()
	{
		
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        DuplicateTeamNotifyMessageVo duplicateTeamNotifyMessageVo = baseMessageVo as DuplicateTeamNotifyMessageVo;
        InstanceData.Ins.UpdateInstanceTeamChange(duplicateTeamNotifyMessageVo.team);
    }
}
