/// <summary>
/// The building is member 1, but the handler applies buildEventInfo first.
/// </summary>
public class RefreshBuildEventMessageVo:BaseMessageVo
{
    /// <summary>
    /// 建筑信息
    /// </summary>
    [MessageMember(1)]
    public BuildingMessageVo buildingMessageVo;

    /// <summary>
    /// 建筑全局参数
    /// </summary>
    [MessageMember(2)]
    public BuildEventInfo buildEventInfo;

    /// <summary>
    /// 返回玩家资源
    /// </summary>
    [MessageMember(3)]
    public ResourceMessageVo resources;
}
