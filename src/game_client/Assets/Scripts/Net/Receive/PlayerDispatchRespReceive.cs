//玩家请求武将委派
public class PlayerDispatchReqSendVo : BaseSendVo
{
    /// <summary>
    /// 委派武将类型
    /// </summary>
    [MessageMember(1)]
    public int generalType;

    public PlayerDispatchReqSendVo()
    {

    }
}

public class PlayerDispatchRespMessageVo : BaseMessageVo
{
    /// <summary>
    /// 委派成功的武将类型
    /// </summary>
    [MessageMember(1)]
    public int generalType;
    

    public PlayerDispatchRespMessageVo()
    {

    }
}

/// <summary>
/// Handles the reply to PlayerDispatchReqSendVo. The generalType taken from the reply goes to
/// BattleMediator.PlayerDispatchSuccess. The reply holds no scene id, so no scene check is made.
/// </summary>
public class PlayerDispatchRespReceive : BaseReceive
{
    public PlayerDispatchRespReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PlayerDispatchRespMessageVo vo = baseMessageVo as PlayerDispatchRespMessageVo;
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().PlayerDispatchSuccess(vo.generalType);
    }
}
