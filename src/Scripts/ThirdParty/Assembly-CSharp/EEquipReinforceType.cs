/// <summary>
/// Starts at 1, so zero or a default value names no member.
/// </summary>
public enum EEquipReinforceType
{
	silver = 1,
	hammer_normal = 2,
	hammer_advanced = 3,
}
