/// <summary>
/// none is 0; the tabs run from role at 1 to fetter at 6.
/// </summary>
public enum EGeneralInfoTab
{
    none,
    role,										//角色
    upgrade,											//升阶
    loyal,												//忠诚
    gem,												//宝石
    equip,												//装备
    fetter,												//羁绊
}
