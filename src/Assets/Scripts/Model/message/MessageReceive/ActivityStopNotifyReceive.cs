/// <summary>
/// 活动结束通知 0906
/// </summary>
public class ActivityStopNotifyMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public int activityid;
	/// <summary>
	/// 活动类型 1 典仓活动2 跨服活动
	/// </summary>
	[MessageMember(2)]
	public int type;

}

public class ActivityStopNotifyReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		ActivityStopNotifyMessageVo receiveVo = (ActivityStopNotifyMessageVo)baseMessageVo;
		// Type 1 removes the activity from DBOActivityData and type 2 removes it from
		// InsideActivityData. Any other type value removes nothing.
		if (receiveVo.type == 1)
		{
			DBOActivityData.Ins.RemoveActivity(receiveVo.activityid);
		}
		else if(receiveVo.type==2)
		{
			InsideActivityData.Ins.RemoveActivity(receiveVo.activityid);
		}

	}
}
