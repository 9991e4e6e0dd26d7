/*
 * Passes the pushed queue to TradeData.UpdateTradeQueue, which ignores a null queue.
 */
using UnityEngine;

public class PushTradeQueueReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushTradeQueueMessageVo messageVo = baseMessageVo as PushTradeQueueMessageVo;
        TradeData.Ins.UpdateTradeQueue(messageVo.queue);
    }
}
