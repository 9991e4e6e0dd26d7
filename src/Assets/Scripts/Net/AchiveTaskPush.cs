/// <summary>
/// Server push that replaces task state. The type is 1 for achievements and 2 for achievement
/// points.
/// </summary>
public class AchiveTaskPush : BaseReceive
{
    public AchiveTaskPush()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        AchiveTaskPushMessageVo achiveTaskPushMessageVo = baseMessageVo as AchiveTaskPushMessageVo;

        AchieveData.Ins.UpdateAchieveInfo(achiveTaskPushMessageVo.type, achiveTaskPushMessageVo.tasks);
    }
}
