/// <summary>
/// none is the default; wait, battle and watch follow at 1 to 3.
/// </summary>
public enum EBattleState
{
	none,
	wait,
	battle,
	watch,
}
