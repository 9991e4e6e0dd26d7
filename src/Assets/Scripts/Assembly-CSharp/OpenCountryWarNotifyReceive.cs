// Token: 0x02000B14 RID: 2836
public class OpenCountryWarNotifyReceive : BaseReceive
{
	// Token: 0x06004B1D RID: 19229 RVA: 0x00250AA0 File Offset: 0x0024EEA0
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		OpenCountryWarMessageVo openCountryWarMessageVo = baseMessageVo as OpenCountryWarMessageVo;
		LogUtil.Log_sl("通知国战开启/结束" + openCountryWarMessageVo.remaingTime);
		// remaingTime is forwarded exactly as received; OnCountryWarStart decides what it means.
		CountryWarMgr.Ins.OnCountryWarStart(openCountryWarMessageVo.remaingTime);
	}
}
