/*
 * Pushed army flag update carrying flag state, role and global properties.
 */
using System.Collections.Generic;

public class ArmyFlagPushMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public ArmyFlagMessageVo flag;

	[MessageMember(2)]
	public RoleMessageVo role;

	[MessageMember(3)]
	public List<GlobalPropertyMessageVo> props = new List<GlobalPropertyMessageVo>();
}
