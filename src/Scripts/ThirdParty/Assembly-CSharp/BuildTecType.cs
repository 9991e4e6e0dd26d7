/// <summary>
/// 扩展科技类型 (科技id / 100), 与军事科技(MilitaryTechnologyConst 14~22)同在一张科技表中
/// </summary>
public enum BuildTecType
{
    ChangSheng = 1,         //每小时生产粮草和银币增加额度
    FarmLand = 2,           //每小时生产粮草额度增加
    Grain = 3,              //军队储量上限
    Silver = 4,             //银钱储量上限
    MonarchGold = 5,        //君主令币的掉落额度增加
    Trade = 6,              //交易次数
    Account = 7,            //出征队列数量
    ArchiveRoom = 8,        //每小时产出的名册数量
    BounsArchive = 9,       //击杀领主名册
    EscortIncrease = 10,    //护送帝国钱粮马车奖励
    ArchiveMultiply = 11,   //名册产量增加倍率
    StrengTrainRate = 12,   //强化成功率增加
    RedTech = 23,           //护送达到指定回合数时提升奖励
    RedTechPrecious = 24,   //护送成功可获得珍稀奖励资源包
}
