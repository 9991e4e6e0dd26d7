/// <summary>
/// none at 0 comes before win, lose and timeOut at 1 to 3.
/// </summary>
public enum EBattleResult
{
	none,
	win,
	lose,
	timeOut,
}
