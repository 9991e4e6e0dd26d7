/*
 * Defines the per-type instance info and fetches the list of it. The request has no fields, and
 * the response's dups list is handed to InstanceData.UpdateInstanceType.
 */
using System.Collections.Generic;

public class DupInfoMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int dupType; //副本类型
    [MessageMemberAttribute(2)]
    public int count; //可挑战次数
    [MessageMemberAttribute(3)]
    public int purchaseCount; //已购买次数

    public DupInfoMessageVo()
    {
        
    }

    /// <summary>
    /// Fills the type and the challenge count locally. purchaseCount keeps its default of 0.
    /// </summary>
    public void Init(int type, int num)
    {
        dupType = type;
        count = num;
    }
}

public class GetDupInfosReqSendVo : BaseSendVo
{
    public GetDupInfosReqSendVo()
    {
        
    }
}

public class GetDupInfosRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<DupInfoMessageVo> dups = new List<DupInfoMessageVo>(); //副本信息

    public GetDupInfosRespMessageVo()
    {
        
    }
}

public class GetDupInfosRespReceive : BaseReceive
{
    public GetDupInfosRespReceive()
	{
	}
	
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        GetDupInfosRespMessageVo getDupInfosRespMessageVo = baseMessageVo as GetDupInfosRespMessageVo;
        InstanceData.Ins.UpdateInstanceType(getDupInfosRespMessageVo.dups);
    }
}
