/// <summary>
/// 封地建造物格子的显示状态, 即 NDItemMessageVo.state, 与 BuildingState 同值
/// </summary>
public enum BuildStateType
{
    STATE_VERIFY = 0,       //空闲
    STATE_COLLECTING = 1,   //生产中
    STATE_COLLECT = 2,      //可收获
    STATE_LOCK = 4,         //等级未开放
}
