// Token: 0x02000B1F RID: 2847
public class OpenDecisiveFightNotifyReceive : BaseReceive
{
	// Token: 0x06004B29 RID: 19241 RVA: 0x00250BC8 File Offset: 0x00248FC8
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		// The callback reads curSceneId when the popup is confirmed, not when the notice arrives.
		MediatorManager.Ins.OpenPopUpMediatorOne(Language.GetTextByLanguageId(500, null), delegate
		{
			BattleMgr.Ins.ExitBattle(BattleMgr.Ins.curSceneId);
		});
	}
}
