/// <summary>
/// Tells the server the client has finished entering the scene, using a request with no fields. The
/// push received back carries the remaining and total enemy counts, which go to
/// InstanceData.UpdateDupMonsterRemaing.
/// </summary>
public class DupSceneEnterFinishUPNotifySendVo : BaseSendVo
{
    public DupSceneEnterFinishUPNotifySendVo()
    {
        
    }
}

public class DupMonsterRemaingPushMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int reaming; //场景里剩余的敌人数目
	[MessageMemberAttribute(2)]
	public int totalNum; //场景里敌人总数目
	

    public DupMonsterRemaingPushMessageVo()
    {
        
    }
}

public class DupMonsterRemaingPushReceive : BaseReceive
{
    public DupMonsterRemaingPushReceive()
	{
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        DupMonsterRemaingPushMessageVo dupMonsterRemaingPushMessageVo = baseMessageVo as DupMonsterRemaingPushMessageVo;
		InstanceData.Ins.UpdateDupMonsterRemaing(dupMonsterRemaingPushMessageVo.reaming, dupMonsterRemaingPushMessageVo.totalNum);
    }
}
