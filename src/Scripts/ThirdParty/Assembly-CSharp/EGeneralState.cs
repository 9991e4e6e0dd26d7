/// <summary>
/// idle at 0 is the default; battle and guard follow at 1 and 2.
/// </summary>
public enum EGeneralState
{
	idle,
	battle,
    guard,
}
