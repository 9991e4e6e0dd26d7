using UnityEngine;

/// <summary>
/// 建筑：建筑升级
/// </summary>
public class BuildingConstructionSendVo : BaseSendVo
{
    /// <summary>
    /// 建筑ID
    /// </summary>
    [MessageMember(1)]
    public int buildingId;
}
