using UnityEngine;

/// <summary>
/// 接受通商
/// </summary>
public class ReceiveTradeReqSendVo : BaseSendVo {
    
    //通商地点
    [MessageMember(1)]
    public int cityid; 
}
