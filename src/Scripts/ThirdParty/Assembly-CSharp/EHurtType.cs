/// <summary>
/// The explicit codes skip 1 and 6, so those values name no member.
/// </summary>
public enum EHurtType
{
	normal = 0,
	miss = 2,
	kill = 3,
	crit = 4,
	bleed = 5,
	recover = 7,
	regeneration = 8,
	parry = 9,
	thorns = 10,
}
