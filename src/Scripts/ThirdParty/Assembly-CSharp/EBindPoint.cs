/// <summary>
/// zero is the default point at 0; center, head and fire follow at 1 to 3.
/// </summary>
public enum EBindPoint
{
	zero,
	center,
	head,
	fire,
}
