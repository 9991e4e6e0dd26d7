using UnityEngine;

/// <summary>
/// ExtBuild
/// </summary>
public class ExtBuildSendVo : BaseSendVo
{
    /// <summary>
    /// 建筑ID
    /// </summary>
    [MessageMember(1)]
    public int buildingId;
}
