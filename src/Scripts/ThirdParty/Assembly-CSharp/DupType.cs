/// <summary>
/// Values start at 3 and run to 8, so zero and default values map to no member.
/// </summary>
public enum DupType
{
    ExpType       = 3,
    SliverType    = 4,
    GemType       = 5,
    WarBookType   = 6,
    ArenaType     = 7,
    ThreeKindomsWar = 8,
}
