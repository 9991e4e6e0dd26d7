/// <summary>
/// Five targets numbered 0 to 4; NET is the default.
/// </summary>
public enum EServerID
{
	NET,
	NET_SW,
	LAN,
	SIM,
	EDITOR,
}
