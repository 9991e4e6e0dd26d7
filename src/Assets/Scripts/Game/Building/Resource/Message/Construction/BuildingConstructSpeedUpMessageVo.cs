using UnityEngine;

/// <summary>
/// Member order is reversed here: building is 1 and resource is 2.
/// </summary>
public class BuildingConstructSpeedUpMessageVo : BaseMessageVo
{    
    /// <summary>
    /// 建筑消息返回
    /// </summary>
    [MessageMember(1)]
    public BuildingMessageVo building;

    /// <summary>
    /// 玩家资源消息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
