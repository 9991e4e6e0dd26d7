// Token: 0x02000B16 RID: 2838
public class CheerReceive : BaseReceive
{
	// Token: 0x06004B1E RID: 19230 RVA: 0x00250ABC File Offset: 0x0024EEBC
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		// The cast result is passed on without a type check.
		CheerRespMessageVo cheerRespMessageVo = baseMessageVo as CheerRespMessageVo;
		// Hands the reply to the country war battle view's cheer handler.
		MediatorManager.Ins.GetBaseMediator<BattleMediator>().countryWarBattleView.OnCheerSuccess(cheerRespMessageVo);
	}
}
