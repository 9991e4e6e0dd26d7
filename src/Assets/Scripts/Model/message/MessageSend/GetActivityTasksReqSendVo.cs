/// <summary>
/// 拉取任务信息请求 0903
/// </summary>
public class GetActivityTasksReqSendVo : BaseSendVo
{
	/// <summary>
	/// 活动ID
	/// </summary>
	[MessageMember(1)]
	public int activityId;
}
