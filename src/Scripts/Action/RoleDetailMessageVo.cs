using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Another player's profile; reaches RoleIntroMediator through GetRoleDetailMessageVo.detail.
/// </summary>
[MessageClassDefindAttribute(20232)]
public class RoleDetailMessageVo : BaseMessageVo {

	/// <summary>
	/// 玩家编号
	/// </summary>
	[MessageMemberAttribute(1)]
	public long roleid;

	/// <summary>
	/// 玩家名称
	/// </summary>
	[MessageMemberAttribute(2)]
	public string  rolename;


	/// <summary>
	/// 玩家等级
	/// </summary>
	[MessageMemberAttribute(3)]
	public int level;

	[MessageMemberAttribute(4)]
	public int vipLevel;


	[MessageMemberAttribute(5)]
	public int imageId;

	[MessageMemberAttribute(6)]
	public int camp;

	/// <summary>
	/// 官职
	/// </summary>
	[MessageMemberAttribute(7)]
	public int officialPosition;

	/// <summary>
	/// 解锁完成的主线任务id
	/// </summary>
	[MessageMemberAttribute(8)]
	public int lastUnlockMainTaskId;


	/// <summary>
	/// 武将信息
	/// </summary>
	[MessageMemberAttribute(9)]
	public List<GeneralDetailMessageVo> generalDetail = new List<GeneralDetailMessageVo>();



}

/// <summary>
/// Shared by role details and GetGeneralDetailMessageVo; type is the general type that
/// GetGeneralDetailSendVo asks for.
/// </summary>
[MessageClassDefindAttribute(20232)]
public class GeneralDetailMessageVo : BaseMessageVo {

	/// <summary>
	/// 武将类型
	/// </summary>
	[MessageMemberAttribute(1)]
	public int type;

	/// <summary>
	/// 武将天赋ID
	/// </summary>
	[MessageMemberAttribute(2)]
	public int leaderId;

	/// <summary>
	/// 攻击
	/// </summary>
	[MessageMemberAttribute(3)]
	public int attack;
	
	/// <summary>
	/// 防御
	/// </summary>
	[MessageMemberAttribute(4)]
	public int defense;
	
	/// <summary>
	/// 指挥
	/// </summary>
	[MessageMemberAttribute(5)]
	public int commander;
	
	/// <summary>
	/// 勇气
	/// </summary>
	[MessageMemberAttribute(6)]
	public int courage;
	
	/// <summary>
	/// 战力
	/// </summary>
	[MessageMemberAttribute(7)]
	public int fightPoint;

	/// <summary>
	/// HP
	/// </summary>
	[MessageMemberAttribute(8)]
	public int hp;

	[MessageMemberAttribute(9)]
	public bool grant;
}
