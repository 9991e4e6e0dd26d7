using UnityEngine;

/// <summary>
/// 推送可以通商的城池
/// </summary>
public class PushCityTradeMessageVo : BaseMessageVo {
    //城池ID
    [MessageMember(1)]
    public int city;
    //是否可以通商
    [MessageMember(2)]
    public bool canTrade;        
}
