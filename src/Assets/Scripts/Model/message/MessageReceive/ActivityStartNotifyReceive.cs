/// <summary>
/// 活动开启通知 0905
///  499 499石兵恩赏活动
/// </summary>
public class ActivityStartNotifyMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public DBOActivityInfoMessageVo info;
}


public class ActivityStartNotifyReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		ActivityStartNotifyMessageVo receiveVo = (ActivityStartNotifyMessageVo)baseMessageVo;
		// Registers the started activity with DBOActivityData and passes the whole info object on
		// unchanged.
		DBOActivityData.Ins.AddActivity(receiveVo.info);
	}
}
