/// <summary>
/// Order round trip: GetOrderReqSendVo carries the recharge id. The reply's orderId and sign are
/// passed to VestMgr.Recharge together with the config found by RechargeData.clickRechargeId, and
/// the connect mediator is then closed. If no config exists for that id, the reply is dropped.
/// </summary>
public class GetOrderReqSendVo : BaseSendVo
{
    [MessageMember(1)]public int rgid;
}

public class GetOrderRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]public string orderId;
    [MessageMember(2)] public string sign;
}
/// <summary>
/// 收到
/// </summary>
public class GetOrderRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetOrderRespMessageVo orderRespMessageVo = baseMessageVo as GetOrderRespMessageVo;
        RechargeConfigVo rechargeConfigVo = ConfigManager.Ins.Get<RechargeConfigVo>(RechargeData.Ins.clickRechargeId);
        if(rechargeConfigVo != null)
        {
            Singleton<VestMgr>.Ins.Recharge(rechargeConfigVo,orderRespMessageVo);
            MediatorManager.Ins.CloseConnectMediator();
        }
        
    }
}
