/// <summary>
/// None at 0 is the default; active is 1.
/// </summary>
public enum EAggressivity
{
	None,
	active
}
