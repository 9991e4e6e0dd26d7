using UnityEngine;

/// <summary>
/// 开始通商
/// </summary>
public class StartTradeReqSendVo : BaseSendVo {
    
    /// <summary>
    /// The request carries no fields, not even a city id.
    /// </summary>
    public StartTradeReqSendVo()
    {
    
    }
}
