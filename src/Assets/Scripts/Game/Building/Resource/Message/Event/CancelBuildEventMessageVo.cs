using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CancelBuildEventReceive iterates awards without a null check, so it must be present.
/// </summary>
public class CancelBuildEventMessageVo : BaseMessageVo
{
    /// <summary>
    /// 建筑消息返回
    /// </summary>
    [MessageMember(1)]
    public BuildingMessageVo building;

    /// <summary>
    /// 建筑全局参数
    /// </summary>
    [MessageMember(2)]
    public BuildEventInfo buildEventInfo;

    /// <summary>
    /// 建筑随机事件奖励
    /// </summary>
    [MessageMember(3)]
    public List<ShowItemMessageVo> awards;

    /// <summary>
    /// 玩家资源消息
    /// </summary>
    [MessageMember(4)]
    public ResourceMessageVo resource;
}
