/// <summary>
/// 活动相关的常量表(CurConfigConfigVo)id
/// (源码中没有给出此id的数值, 这里取一个未被占用的id, 常量表中需有此行)
/// </summary>
public enum ActId
{
    TrialLevelRange = 9002,     //试炼活动 每档等级跨度
}
