/// <summary>
/// normal at 0 is the default; gold is 1.
/// </summary>
public enum ESpeedUpType
{
	normal,
	gold,
}
