//玩家设置城战 自动参战
public class PlayerAutoDispatchSendVo : BaseSendVo
{
    /// <summary>
    /// 0 选中  1 不选中
    /// </summary>
    [MessageMember(1)]
    public int type;

    public PlayerAutoDispatchSendVo()
    {

    }
}
public class PlayerAutoDispatchMessageVo : BaseMessageVo
{
    /// <summary>
    /// 0 自动  1 手动
    /// </summary>
    [MessageMember(1)]
    public int type;

    public PlayerAutoDispatchMessageVo()
    {

    }
}

public class PlayerAutoDispatchReceive : BaseReceive
{
    public PlayerAutoDispatchReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PlayerAutoDispatchMessageVo vo = baseMessageVo as PlayerAutoDispatchMessageVo;

        // Any type other than 0, not only 1, clears IsAutoDispatch. FightInfoWatchReceive also
        // clears this flag when the viewed scene is not in state 2, so the two messages can
        // overwrite each other.
        if (vo.type==0)
        {
            BattleMgr.Ins.IsAutoDispatch = true;
        }
        else
        {
            BattleMgr.Ins.IsAutoDispatch = false;
        }
    }
}
