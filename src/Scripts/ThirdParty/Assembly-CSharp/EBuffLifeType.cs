/// <summary>
/// none is 0; alwas, time and count follow at 1 to 3.
/// </summary>
public enum EBuffLifeType
{
	none,
	alwas,
	time,
	count,
}
