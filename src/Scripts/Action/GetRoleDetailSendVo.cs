using UnityEngine;

/// <summary>
/// A role is looked up by roleid together with serverid, the server it belongs to.
/// </summary>
[MessageClassDefindAttribute(10232)]
public class GetRoleDetailSendVo : BaseSendVo {

	/// <summary>
	/// 玩家编号
	/// </summary>
	[MessageMemberAttribute(1)]
	public long roleid;

	/// <summary>
	/// 所属服务器ID
	/// </summary>
	[MessageMemberAttribute(2)]
	public int serverid;

}
