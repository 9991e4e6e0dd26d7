using UnityEngine;

/// <summary>
/// 建筑：加速建造
/// </summary>
public class BuildingConstructSpeedUpSendVo : BaseSendVo
{
    /// <summary>
    /// 加速类型（1.金币加速 2.道具加速）
    /// </summary>
    [MessageMember(1)]
    public int speedUpType;

    /// <summary>
    /// 建筑ID
    /// </summary>
    [MessageMember(2)]
    public int buildingId;
}
