/// <summary>
/// 跨服活动开启通知 0903
/// </summary>
public class InsActivityStartNotifyMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public InsActivityInfoMessageVo insInfo;
}


public class InsActivityStartNotifyReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		InsActivityStartNotifyMessageVo receiveVo = (InsActivityStartNotifyMessageVo)baseMessageVo;
		// Registers the cross-server activity with InsideActivityData, where
		// ActivityStartNotifyReceive registers into DBOActivityData.
		InsideActivityData.Ins.AddActivity(receiveVo.insInfo);
	}
}
