using UnityEngine;

/// <summary>
/// 推送出使队列
/// </summary>
public class PushTradeQueueMessageVo : BaseMessageVo {
    
    //出使队列
    [MessageMember(1)]
    public TradeQueueMessageVo queue;    
}
