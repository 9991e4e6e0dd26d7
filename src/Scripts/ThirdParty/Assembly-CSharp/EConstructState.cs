/// <summary>
/// Empty at 0 is the default; Building, BuildComplete and Upgrading follow at 1 to 3.
/// </summary>
public enum EConstructState
{
	Empty,
	Building,
	BuildComplete,
	Upgrading,
}
