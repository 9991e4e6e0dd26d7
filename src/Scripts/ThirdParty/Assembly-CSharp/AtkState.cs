/// <summary>
/// Three states with explicit values 0 to 2; atkState is the default.
/// </summary>
public enum AtkState
{
    atkState = 0,
    defState = 1,
    sideState = 2,
}
