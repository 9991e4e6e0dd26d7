//推送委派在战斗中剩余时间
public class PlayerDispatchTipMessageVo : BaseMessageVo
{
    /// <summary>
    /// 派遣剩余时间
    /// </summary>
    [MessageMember(1)]
    public int lastTime;
    public PlayerDispatchTipMessageVo()
    {

    }
}

public class PlayerDispatchTipReceive : BaseReceive
{
    public PlayerDispatchTipReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PlayerDispatchTipMessageVo vo = baseMessageVo as PlayerDispatchTipMessageVo;
        // The remaining time is passed on as received, as a whole int. The message holds no scene
        // id, so it is not filtered by scene here.
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().PlayerDispatchTip(vo.lastTime);
    }
}
