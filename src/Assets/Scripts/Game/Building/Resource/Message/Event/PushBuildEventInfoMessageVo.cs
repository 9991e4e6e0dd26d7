/// <summary>
/// Server push that carries only the shared building-event counters and times.
/// </summary>
public class PushBuildEventInfoMessageVo:BaseMessageVo
{
    /// <summary>
    /// 建筑全局参数
    /// </summary>
    [MessageMember(1)]
    public BuildEventInfo buildEventInfo;
}
