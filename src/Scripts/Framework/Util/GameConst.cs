/// <summary>
/// 游戏常量
/// </summary>
public class GameConst
{
    /// <summary>
    /// Being a char, it can be passed straight to string.Split.
    /// </summary>
    public const char CONST_CHAR_SEMICOLON = ';';

    /// <summary>
    /// 副本类型(InstanceTypeConfigVo的id 3-8 与BattleMgr里场景id的副本类型位一致)
    /// </summary>
    public const int InstanceType_Exp = 3;
    /// <summary>
    /// The six ids run 3 to 8 without gaps.
    /// </summary>
    public const int InstanceType_Battle = 4;
    public const int InstanceType_City = 5;
    public const int InstanceType_General = 6;
    public const int InstanceType_Arean = 7;
    public const int InstanceType_ThreeKindomsWar = 8;
}
