using UnityEngine;

/// <summary>
/// Request for one equipment item's details, keyed by both roleid and equipid.
/// </summary>
[MessageClassDefindAttribute(10238)]
public class GetEquipDetailSendVo : BaseSendVo {

    /// <summary>
    /// 玩家编号
    /// </summary>
    [MessageMemberAttribute(1)]
	public long roleid;


	/// <summary>
	/// 装备Id
	/// </summary>
	[MessageMemberAttribute(2)]
	public long equipid;
}
