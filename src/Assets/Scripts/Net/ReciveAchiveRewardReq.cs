/// <summary>
/// 领取成就奖励 (331001)
/// </summary>
public class ReciveAchiveRewardReq : BaseSendVo
{
    /// <summary>
    /// 1成就 2成就点
    /// </summary>
    [MessageMember(1)]
    public int type;
    /// <summary>
    /// For achievements this is the config type. For points it is the point config id.
    /// </summary>
    [MessageMember(2)]
    public int taskID;
}
