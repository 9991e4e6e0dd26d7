/// <summary>
/// Four assistant features fixed at 1 to 4, matching the values of MonthCardLockType one for one.
/// </summary>
public enum PrivilegeAssistantType
{
    AutoStartAffair = 1,                          //自动开启事务功能
    AutoGetAtkWallReward = 2,                     //自动获取攻城掠地的成果奖励
    AutoAddLevelBuilding = 3,                     //自动升级建筑
    AutoFight = 4                                 //自动战斗
}
