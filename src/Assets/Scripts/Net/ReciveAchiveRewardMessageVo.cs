/// <summary>
/// 领取成就奖励 (331002): 领取后的任务
/// </summary>
public class ReciveAchiveRewardMessageVo : BaseMessageVo
{
    /// <summary>
    /// 1成就 2成就点
    /// </summary>
    [MessageMember(1)]
    public int type;
    /// <summary>
    /// The task after claiming. It may be null, and the receiver then skips the update.
    /// </summary>
    [MessageMember(2)]
    public TaskMessageVo task;
}
