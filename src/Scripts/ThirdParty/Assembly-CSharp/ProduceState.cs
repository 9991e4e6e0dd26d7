/// <summary>
/// 封地生产状态, 即 NDItemMessageVo.state, 与 BuildingState 同值
/// </summary>
public enum ProduceState
{
    Null = 0,       //未生产,可建造
    Doing = 1,      //生产中(可取消)
    Waiting = 2,    //生产完成,等待收获
    Waited = 4,     //未开放,不可生产
}
