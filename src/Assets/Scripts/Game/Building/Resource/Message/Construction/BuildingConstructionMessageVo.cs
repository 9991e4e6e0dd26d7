using UnityEngine;

/// <summary>
/// BuildingConstructionReceive applies resource before building.
/// </summary>
public class BuildingConstructionMessageVo : BaseMessageVo
{
    /// <summary>
    /// 玩家资源消息
    /// </summary>
    [MessageMember(1)]
    public ResourceMessageVo resource;

    /// <summary>
    /// 建筑消息返回
    /// </summary>
    [MessageMember(2)]
    public BuildingMessageVo building;
}
