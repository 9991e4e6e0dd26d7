/// <summary>
/// 副本类型, 即 InstanceData.selectInsType (同 EInstanceType / GameConst.InstanceType_*: 3经验 4银币(守城) 5攻城 6武将)
/// </summary>
public enum InstanceType
{
    jingyan = 3,    //经验副本
    lvbu = 4,       //吕布副本(守城)
    bushu = 5,      //攻城副本
    chihang = 6,    //武将副本(需布阵)
}
