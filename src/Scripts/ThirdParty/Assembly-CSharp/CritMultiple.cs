/// <summary>
/// Each value equals its multiplier: 2, 5 and 10; there is no zero member, so a default value is
/// unnamed.
/// </summary>
public enum CritMultiple
{
    Two = 2,
    Five = 5,
    Ten = 10,
}
