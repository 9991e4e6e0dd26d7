/// <summary>
/// Explicit values skip 3, 5 and 6; empty at 0 is the default.
/// </summary>
public enum ERecruitItemType
{
	empty       = 0,
	item        = 1,
	general     = 2,
    gem         = 4,
    generalLoyal    = 7,
}
