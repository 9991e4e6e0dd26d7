/// <summary>
/// none is 0; the others jump to 3 through 6, then 8 and 9, skipping 1, 2 and 7.
/// </summary>
public enum EInstanceType
{
    none,
    exp         = 3,
    sliver      = 4,
    gem         = 5,
    strategicBook = 6,
    guide       = 8,
    instanceGuide = 9,
}
