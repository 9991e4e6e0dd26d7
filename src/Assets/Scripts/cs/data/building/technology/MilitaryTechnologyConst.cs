/// <summary>
/// 军事科技类型 (科技id / 100), 第十四~二十二项
/// </summary>
public enum MilitaryTechnologyConst
{
    /// <summary>
    /// Values are the technology id divided by 100 in integer division. For example, id 1903 gives
    /// 19, ExpeditionExpAdd.
    /// </summary>
    SoldierExpMultiply = 14,              //增加武将卡经验倍率
    ClaimMilitaryExploitMin = 15,         //建设进度条范围
    ArmyCityEnhance = 16,                 //攻占城池额外增加等级
    ArmyCityGradeMax = 18,                //占领城池最高攻占等级
    ExpeditionExpAdd = 19,                //出征成功增加武将经验
    ArenaExpAdd = 20,                     //竞技场成功增加武将经验
    SoldierExpFlagTimeAdd = 21,           //出征溢出休整增加的时间
    ExpeditionMilitaryFlagTimeAdd = 22,   //出征溢出休整增加的时间
}
