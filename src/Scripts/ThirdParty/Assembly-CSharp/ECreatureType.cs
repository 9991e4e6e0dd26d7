/// <summary>
/// Values are spaced 10000 apart; monster at 0 is the default.
/// </summary>
public enum ECreatureType
{
	monster = 0,
	npc = 10000,
	player = 20000,
}
