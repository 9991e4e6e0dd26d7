using UnityEngine;

/// <summary>
/// 收获建筑产物（市场和农场）
/// </summary>
public class HarvestProductsSendVo : BaseSendVo
{
    /// <summary>
    /// 建筑ID
    /// </summary>
    [MessageMember(1)]
    public int buildId;
}
