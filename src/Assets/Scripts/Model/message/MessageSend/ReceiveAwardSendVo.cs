/// <summary>
/// 领取活动奖励 0202
/// </summary>
public class ReceiveAwardSendVo : BaseSendVo
{
	/// <summary>
	/// 活动ID
	/// </summary>
	[MessageMember(1)]
	public int activityId;
	/// <summary>
	/// 任务ID
	/// </summary>
	[MessageMember(2)]
	public int taskId;
}
