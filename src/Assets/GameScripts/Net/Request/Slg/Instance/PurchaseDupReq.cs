/// <summary>
/// Buys more challenges for one instance type. The request sends the dupType, and the response's
/// updated dupInfo goes to InstanceData.UpdateInstanceType.
/// </summary>
public class PurchaseDupReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int dupType;//副本类型

    public PurchaseDupReqSendVo()
    {
        
    }
}

public class PurchaseDupRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public DupInfoMessageVo dupInfo;//副本信息

    public PurchaseDupRespMessageVo()
    {
        
    }
}

public class PurchaseDupRespReceive : BaseReceive
{
    public PurchaseDupRespReceive()
	{
		
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PurchaseDupRespMessageVo purchaseDupRespMessageVo = baseMessageVo as PurchaseDupRespMessageVo;
        InstanceData.Ins.UpdateInstanceType(purchaseDupRespMessageVo.dupInfo);
    }
}
