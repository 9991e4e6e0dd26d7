using UnityEngine;

/// <summary>
///（建筑）取消事件
/// </summary>
public class CancelBuildEventSendVo : BaseSendVo
{
    /// <summary>
    /// 建筑ID
    /// </summary>
    [MessageMember(1)]
    public int buildId;
}
