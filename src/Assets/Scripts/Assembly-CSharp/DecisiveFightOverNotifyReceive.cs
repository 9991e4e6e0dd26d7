// Token: 0x02000B1D RID: 2845
public class DecisiveFightOverNotifyReceive : BaseReceive
{
	// Token: 0x06004B25 RID: 19237 RVA: 0x00250B50 File Offset: 0x0024EF50
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		DecisiveFightOverMessageVo decisiveFightOverMessageVo = baseMessageVo as DecisiveFightOverMessageVo;
		// Results for other scenes are ignored; only the battle in the current scene is ended.
		if (BattleMgr.Ins.curSceneId == decisiveFightOverMessageVo.sceneid)
		{
			MediatorManager.Ins.GetBaseMediator<BattleMediator>().FightOverCountryWar(decisiveFightOverMessageVo.isWin);
		}
	}
}
