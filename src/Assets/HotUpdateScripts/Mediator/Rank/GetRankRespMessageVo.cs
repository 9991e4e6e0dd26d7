using System.Collections.Generic;

/// <summary>
///获取指定类型排行榜信息返回
/// </summary>
public class GetRankRespMessageVo : BaseMessageVo
{
	/// <summary>
	/// 排行榜数据类型
	/// </summary>
	[MessageMemberAttribute(1)]
	public int type;
	/// <summary>
	/// 排行榜数据
	/// </summary>
	[MessageMemberAttribute(2)]
	public List<RankMessageVo> ranklist= new List<RankMessageVo>();
}
