public class ReceiveAchiveRewardRsp : BaseReceive
{
    public ReceiveAchiveRewardRsp()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReciveAchiveRewardMessageVo reciveAchiveRewardMessageVo = baseMessageVo as ReciveAchiveRewardMessageVo;

        // A reply without a task updates nothing.
        if (reciveAchiveRewardMessageVo.task != null)
        {
            AchieveData.Ins.UpdateATask(reciveAchiveRewardMessageVo.type, reciveAchiveRewardMessageVo.task);
        }
    }
}
