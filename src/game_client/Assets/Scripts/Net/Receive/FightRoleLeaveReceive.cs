//推送玩家离开战场
public class FightRoleLeaveMessageVo : BaseMessageVo
{
    /// <summary>
    /// 玩家所在业务场景
    /// </summary>
    [MessageMember(1)]
    public int sceneId;

    /// <summary>
    /// 离开玩家roleid
    /// </summary>
    [MessageMember(2)]
    public long leaveRoleId;

    /// <summary>
    /// 还剩留存时间
    /// </summary>
    [MessageMember(3)]
    public int LeaveLastTime;

    /// <summary>
    /// 离开类型
    /// </summary>
    [MessageMember(4)]
    public int leaveType;

    /// <summary>
    /// Timer
    /// </summary>
    public float timer;

    public FightRoleLeaveMessageVo()
    {

    }
}

public class FightRoleLeaveReceive : BaseReceive
{
    public FightRoleLeaveReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        FightRoleLeaveMessageVo vo = baseMessageVo as FightRoleLeaveMessageVo;
        // The timer is filled from LeaveLastTime before the mediator receives the vo, so the
        // mediator gets a float copy of the remaining time next to the original int.
        vo.timer = vo.LeaveLastTime;
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().FightRoleLeave(vo);
		//增援撤退恢复占领道具
		if (BattleMgr.Ins.curSceneId ==  BattleMgr.Ins.battleSceneId)
		{
			// Runs only when the scene being viewed is also the one the player is fighting in.
			MediatorManager.Ins.GetBaseMediator<BattleMediator>().CutRoadTipLastTime(false);
		}

        //玩家离开战场时，开启下一个功能
        if (SystemOpenMgr.Ins.ClickSysOpenNewOnBattle != null)
        {
            SystemOpenMgr.Ins.ClickSysOpenNewOnBattle();
            // Cleared right after the call, so the callback fires once. A new callback assigned
            // inside it is cleared as well.
            SystemOpenMgr.Ins.ClickSysOpenNewOnBattle = null;
        }
    }
}
