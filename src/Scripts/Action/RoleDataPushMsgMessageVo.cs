/*
 * Push message carrying the current role record, applied by RoleDataPushMsgReceive.
 */
using UnityEngine;

[MessageClassDefindAttribute(20202)]
public class RoleDataPushMsgMessageVo : BaseMessageVo {
	
	/// <summary>
	/// 玩家账户
	/// </summary>
	[MessageMemberAttribute(1)]
	public RoleMessageVo role;
}
