/*
 * Messages for the recharge list and payment results. PayNotifyReceive passes rgInfo to
 * RechargeData.UpdateRecharge when status is 1, which refreshes the subscribed recharge tiles; any
 * other status shows a localized tip.
 */
using System.Collections.Generic;

public class RechargeInfoMessageVo : BaseMessageVo
{
    [MessageMember(1)]public long roleid;
    [MessageMember(2)] public int status;
    [MessageMember(3)] public List<int> list = new List<int>();
}

public class PayNotifyMessageVo : BaseMessageVo
{
    [MessageMember(1)]public string orderId;
    [MessageMember(2)] public int status;
    [MessageMember(3)]public RechargeInfoMessageVo rgInfo;
}

/// <summary>
/// 收到订单通知
/// </summary>
public class PayNotifyReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PayNotifyMessageVo payNotifyMessageVo = baseMessageVo as PayNotifyMessageVo;
        // Only status 1 stores rgInfo, and UpdateRecharge ignores a null rgInfo.
        if(payNotifyMessageVo.status == 1)
        {
          RechargeData.Ins.UpdateRecharge(payNotifyMessageVo.rgInfo);  
        }
        else 
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(581));
        }
    }
}
