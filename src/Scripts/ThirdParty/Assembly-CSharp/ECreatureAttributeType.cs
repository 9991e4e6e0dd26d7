/// <summary>
/// Ten attributes numbered 0 to 9, from HEALTH to MOVE_SPEED.
/// </summary>
public enum ECreatureAttributeType
{
	HEALTH,
	MANA,
	ATK,
	DEF,
	HIT,
	DODGE,
	CRITICAL,
	TENACITY,
	LUCKY,
	MOVE_SPEED,
}
