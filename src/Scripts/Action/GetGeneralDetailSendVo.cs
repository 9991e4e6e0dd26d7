using UnityEngine;

/// <summary>
/// Asks for a general by its type within a player's roster, not by an instance id.
/// </summary>
[MessageClassDefindAttribute(10234)]
public class GetGeneralDetailSendVo : BaseSendVo {

	/// <summary>
	/// 玩家编号
	/// </summary>
	[MessageMemberAttribute(1)]
	public long roleid;

	/// <summary>
	/// 武将类型
	/// </summary>
	[MessageMemberAttribute(2)]
	public int generalType;

}
