/// <summary>
/// 兑换码 0905
/// </summary>
public class cdkReqSendVo : BaseSendVo
{
	/// <summary>
	/// 活动id
	/// </summary>
	[MessageMember(1)]
	public int activityId;
	
	/// <summary>
	/// 兑换码
	/// </summary>
	[MessageMember(2)]
	public string cdk;
}
