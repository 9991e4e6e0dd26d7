/*
 * Serialized state of one army flag, with numbered message members; Init resets it to closed with
 * zero upgrade count and zero experience.
 */
using System;

public class ArmyFlagMessageVo : BaseMessageVo
{
	public void Init(int id)
	{
		this.flagConfigId = id;
		this.upgradeTime = 0;
		this.dayexp = 0;
		this.levelexp = 0;
		this.isOpen = false;
	}

	public bool isOpen = true;

	[MessageMember(1)]
	public int flagConfigId;

	[MessageMember(2)]
	public int upgradeTime;

	[MessageMember(3)]
	public int dayexp;

	[MessageMember(4)]
	public int levelexp;

	[MessageMember(5)]
	public DateTime expStartTime;
}
