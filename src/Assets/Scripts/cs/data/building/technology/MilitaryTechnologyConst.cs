/// <summary>
/// 军事科技类型 (科技id / 100), 第十四~二十二项
/// </summary>
public static class MilitaryTechnologyConst
{
    public const int SoldierExpMultiply = 14;              //增加武将卡经验倍率
    public const int ClaimMilitaryExploitMin = 15;         //建设进度条范围
    public const int ArmyCityEnhance = 16;                 //攻占城池额外增加等级
    public const int ArmyCityGradeMax = 18;                //占领城池最高攻占等级
    public const int ExpeditionExpAdd = 19;                //出征成功增加武将经验
    public const int ArenaExpAdd = 20;                     //竞技场成功增加武将经验
    public const int SoldierExpFlagTimeAdd = 21;           //出征溢出休整增加的时间
    public const int ExpeditionMilitaryFlagTimeAdd = 22;   //出征溢出休整增加的时间
}
