/// <summary>
/// Six frame colors fixed at 1 to 6; zero names no member.
/// </summary>
public enum ItemFrameType
{
    NormalType      = 1,
    GreenType       = 2,
    BlueType        = 3,
    PurpleType      = 4,
    YellowType      = 5,
    RedType         = 6,
}
