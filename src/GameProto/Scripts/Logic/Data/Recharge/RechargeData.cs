/*
 * Holds the latest recharge list from the server and the id of the last tile clicked. It sends
 * order requests and raises UpdateRechargeIdListDelegate when a new list arrives.
 */
using System;

public class RechargeData : BaseData
{
    private RechargeInfoMessageVo curRechargeInfo = new RechargeInfoMessageVo();

    public int clickRechargeId;

    public Action UpdateRechargeIdListDelegate;



    public static RechargeData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<RechargeData>();
        }
    }

    public override void Reset()
    {
        // After Reset, GetRechargeInfo returns null until the next UpdateRecharge, and earlier
        // delegate subscribers are dropped.
        curRechargeInfo = null;
        UpdateRechargeIdListDelegate = null;
    }

    public void SendGetOrderReq(int rgid)
    {
        GetOrderReqSendVo sendVo = new GetOrderReqSendVo();
        sendVo.rgid = rgid;
        NetManager.Ins.SendSocket(sendVo);
    }

    public void UpdateRecharge(RechargeInfoMessageVo messageVo)
    {
        // A null message leaves the stored list and the subscribers untouched.
        if(messageVo != null)
        {
            curRechargeInfo = messageVo;
            if(UpdateRechargeIdListDelegate != null)
            {
                UpdateRechargeIdListDelegate();
            }
        }
    }

    public RechargeInfoMessageVo GetRechargeInfo()
    {
        return curRechargeInfo;
    }
}
