// Token: 0x02000B1B RID: 2843
public class DecisiveFightDataReceive : BaseReceive
{
	// Token: 0x06004B23 RID: 19235 RVA: 0x00250B2F File Offset: 0x0024EF2F
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		// Passed to UpdateCheer whatever the message's sceneid is.
		DecisiveFightDataMessageVo decisiveFightDataMessageVo = baseMessageVo as DecisiveFightDataMessageVo;
		MediatorManager.Ins.GetBaseMediator<BattleMediator>().countryWarBattleView.UpdateCheer(decisiveFightDataMessageVo);
	}
}
