/// <summary>
/// Server notice that carries the building whose construction has finished.
/// </summary>
public class BuildingConstractFinishNotifyMessageVo : BaseMessageVo
{
    /// <summary>
    /// 建筑消息
    /// </summary>
    [MessageMember(1)]
    public BuildingMessageVo building;
}
