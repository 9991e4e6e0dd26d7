/// <summary>
/// Claim reply: the box's updated task state plus the resources that follow from it.
/// </summary>
public class ReceiveVitalityAwardMessageVo : BaseMessageVo
{
    //活跃度任务信息
    [MessageMemberAttribute(1)]
    public TaskMessageVo task;

    //资源
    [MessageMemberAttribute(2)]
    public ResourceMessageVo resource;
}
