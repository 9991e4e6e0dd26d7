
/// <summary>
/// Reply holding two camp values, recommendCamp and disrecommendCamp, which GetRecommendCampReceive
/// hands on as one message to CampSelectMediator.
/// </summary>
[MessageClassDefindAttribute(20252)]
public class GetRecommendCampMessageVo : BaseMessageVo
{
	/// <summary>
	/// 推荐阵营
	/// </summary>
	[MessageMemberAttribute(1)]
	public int recommendCamp;
	
	[MessageMemberAttribute(2)]
	public int disrecommendCamp;


}
