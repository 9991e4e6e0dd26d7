
/// <summary>
/// 获取指定类型排行线面信息返回
/// </summary>
public class GetRankMetaRespMessageVo : BaseMessageVo
{
	/// <summary>
	/// 排行榜类型
	/// </summary>
	[MessageMemberAttribute(1)]
	public int type;
	/// <summary>
	/// 排行榜总长度
	/// </summary>
	[MessageMemberAttribute(2)]
	public int rankSize;
	/// <summary>
	/// 我的排名。带值,等于-1表示没有排行(第一名为0，第二名为1，...,)
	/// </summary>
	[MessageMemberAttribute(3)]
	public int myRank;

	/// <summary>
	/// 城积分
	/// </summary>
	[MessageMemberAttribute(4)]
	public int cityWarPoint;

	
}
