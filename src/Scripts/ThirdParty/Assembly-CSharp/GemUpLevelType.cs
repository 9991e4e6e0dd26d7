/// <summary>
/// One at 0 is the default; Ten follows at 1.
/// </summary>
public enum GemUpLevelType
{
    One = 0,
    Ten,
}
