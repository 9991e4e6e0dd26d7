using UnityEngine;

/// <summary>
/// 开始通商的返回
/// </summary>
public class StartTradeRespMessageVo : BaseMessageVo {
}
