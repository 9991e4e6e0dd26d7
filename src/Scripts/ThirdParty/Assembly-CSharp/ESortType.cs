/// <summary>
/// none is 0; intDesc and intAsc are 1 and 2.
/// </summary>
public enum ESortType
{
    none,
	intDesc,
	intAsc,
}
