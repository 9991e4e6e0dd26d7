/*
 * A nonzero ret sets the city to NoTradeState, which removes its TradeData entry, and logs the
 * code. A ret of zero changes nothing.
 */
using UnityEngine;

public class ReceiveTradeRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess (BaseMessageVo baseMessageVo)
    {
        ReceiveTradeRespMessageVo messageVo = baseMessageVo as ReceiveTradeRespMessageVo;
        if (messageVo.ret != 0)
        {
            TradeData.Ins.UpdateTradeVo(messageVo.city, TradeState.NoTradeState);
            LogUtil.Log_chq("接受通商错误码:" + messageVo.ret);
        }
    }
}
