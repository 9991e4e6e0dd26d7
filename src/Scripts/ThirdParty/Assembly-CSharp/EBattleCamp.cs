/// <summary>
/// Eight camps run from none at 0 to wall at 7.
/// </summary>
public enum EBattleCamp
{
	none,
	player_atk,
	player_def,
	monster_help_def,
	monster_guard,
	monster_help_atk,
	player_guard,
	wall,
}
