using UnityEngine;

/// <summary>
/// 建筑：取消建造
/// </summary>
public class CancelConstructionSendVo : BaseSendVo
{
    /// <summary>
    /// 建筑ID
    /// </summary>
    [MessageMember(1)]
    public int buildingId;
}
