//玩家战斗怒气类型
public class FightRoleAngerMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public int sceneId;
	[MessageMember(2)]
	public int anger;
	[MessageMember(3)]
	public int needAnger;

	public FightRoleAngerMessageVo()
	{

	}
}

public class FightRoleAngerReceive : BaseReceive
{
	public FightRoleAngerReceive()
	{

	}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		FightRoleAngerMessageVo vo = baseMessageVo as FightRoleAngerMessageVo;
		// Passes the sceneId, the current anger and the anger needed, all as received. This
		// handler neither compares anger with needAnger nor filters by scene.
		MediatorManager.Ins.GetBaseMediator<BattleMediator>().FightRoleAnger(vo.sceneId,vo.anger,vo.needAnger);
	}
}
