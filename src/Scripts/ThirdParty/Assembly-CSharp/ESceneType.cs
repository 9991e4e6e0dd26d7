/// <summary>
/// none is 0; the values skip 2 and 3 between town and instance.
/// </summary>
public enum ESceneType
{
    none                = 0,
    town                = 1,
    instance            = 4,
    arena               = 5,
    expedition          = 6,
    threeKindomsWar     = 7,
}
