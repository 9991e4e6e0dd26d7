using UnityEngine;

/// <summary>
/// The building member is named build here, not building.
/// </summary>
public class ExtBuildMessageVo : BaseMessageVo
{
	/// <summary>
    /// 建筑消息返回
    /// </summary>
    [MessageMember(1)]
    public BuildingMessageVo build;

    /// <summary>
    /// 玩家资源消息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
