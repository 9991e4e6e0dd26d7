/// <summary>
/// inactive is an alias of not at 0; reach is 1.
/// </summary>
public enum FetterReachType
{
	not,
	reach,
	inactive = not,	//未激活
}
