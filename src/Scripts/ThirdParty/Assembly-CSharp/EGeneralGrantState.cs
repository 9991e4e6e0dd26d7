/// <summary>
/// Four states fixed at 0 to 3; CanNotGrant is the default.
/// </summary>
public enum EGeneralGrantState
{
    CanNotGrant = 0,
    NotGrant = 1,
    Grant = 2,
    Perpetual = 3,
}
