/// <summary>
/// 生物状态机: 保存生物当前的状态 (CreatureStateType)
/// </summary>
public class FSM
{
    /// <summary>
    /// Starts as none. ChangeState takes any value; there are no transition rules.
    /// </summary>
    private CreatureStateType curState = CreatureStateType.none;

    /// <summary>
    /// 切换状态
    /// </summary>
    public void ChangeState(CreatureStateType type)
    {
        curState = type;
    }

    /// <summary>
    /// 当前是否处于该状态
    /// </summary>
    public bool IsCreatureStateType(CreatureStateType type)
    {
        return curState == type;
    }
}
