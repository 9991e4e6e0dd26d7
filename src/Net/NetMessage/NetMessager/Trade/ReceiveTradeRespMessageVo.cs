using UnityEngine;

/// <summary>
///  返回接受通商的消息
/// </summary>
public class ReceiveTradeRespMessageVo : BaseMessageVo {
    
    //通商地点
    [MessageMember(1)]
    public int city;           
}
