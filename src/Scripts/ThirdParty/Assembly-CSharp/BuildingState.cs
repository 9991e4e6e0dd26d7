/// <summary>
/// 封地建造物状态, 即 NDItemMessageVo.state (服务器: 1正在建造 2建造完成 3取消建造)
/// 与 ProduceState / BuildStateType 同值
/// </summary>
public enum BuildingState
{
    Normal = 0,     //空闲,可建造
    Building = 1,   //正在建造
    Confirm = 2,    //建造完成,待收获
    NoOpen = 4,     //等级未开放(客户端自设)
}
