/// <summary>
/// 劳工召集申请的审批状态, 即 GAGatherApplyInfoMessageVo.state
/// </summary>
public enum ApprovalState
{
    notApproval = 0,    //未审批
    executeAddRes = 1,  //已批准,可执行采集
    fail = 2,           //已满员(未获批)
}
