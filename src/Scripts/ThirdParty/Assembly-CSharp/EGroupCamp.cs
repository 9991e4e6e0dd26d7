/// <summary>
/// none at 0 is the default; attack is 1 and def is 2.
/// </summary>
public enum EGroupCamp
{
	none,
	attack,
	def,
}
