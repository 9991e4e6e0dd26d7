/// <summary>
/// Five strengthen and level-up kinds fixed at 0 to 4; CantStrengthNoUpLevel at 0 is the default
/// value.
/// </summary>
public enum FlagStrengthType
{
    CantStrengthNoUpLevel = 0,          //不能强化且不能升级的类型
    CanStrength = 1,                    //不需要升阶直接技能强化的类型
    Unknowns = 2,                       //一切不知道的类型
    UpLevelByOnlineTime = 3,            //升级的类型（此为在线类型）
    UpLevelByCityWarKillEnemies = 4,    //升级的类型（此为城池战类型）
}
