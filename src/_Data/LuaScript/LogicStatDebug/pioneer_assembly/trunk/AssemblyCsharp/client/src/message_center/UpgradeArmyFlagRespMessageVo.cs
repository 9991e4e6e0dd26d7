/*
 * Upgrade reply with new flag state, resources, success flag, global properties and role; member
 * numbers don't follow field order.
 */
using System.Collections.Generic;

public class UpgradeArmyFlagRespMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public ArmyFlagMessageVo flag;

	[MessageMember(2)]
	public ResourceMessageVo res;

	[MessageMember(4)]
	public List<GlobalPropertyMessageVo> props = new List<GlobalPropertyMessageVo>();

	[MessageMember(3)]
	public bool succeed;

	[MessageMember(5)]
	public RoleMessageVo role;
}
