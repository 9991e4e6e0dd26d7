/*
 * Passes city and canTrade to TradeData.UpdateTradeVo, which adds, restates or removes that city's
 * entry.
 */
using UnityEngine;

public class PushCityTradeReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushCityTradeMessageVo messageVo = baseMessageVo as PushCityTradeMessageVo;
        TradeData.Ins.UpdateTradeVo(messageVo.city,messageVo.canTrade);
    }
}
