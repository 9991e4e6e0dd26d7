/// <summary>
/// none is 0 and the default; the states run from idle at 1 to hit at 6.
/// </summary>
public enum CreatureStateType
{
    none,
    idle,
    move,
    cast,
    dead,
    stun,
    hit,
}
