/// <summary>
/// none is 0; Down, Up, uiDown and uiUp take 1 to 4.
/// </summary>
public enum EPress
{
	none,
	Down,
	Up,
	uiDown,
	uiUp,
}
