/// <summary>
/// Four features fixed at 1 to 4; zero names no member.
/// </summary>
public enum MonthCardLockType
{
    AutoAffair = 1,
    GetAtkReward = 2,
    AutoUpLevelBuilding = 3,
    AutoFight = 4
}
