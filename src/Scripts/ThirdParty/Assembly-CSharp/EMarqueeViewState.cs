/// <summary>
/// start is 0, complete is 1 and disappear is 2.
/// </summary>
public enum EMarqueeViewState
{
	start,
	complete,
	disappear,
}
