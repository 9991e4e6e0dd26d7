/// <summary>
/// Handles a give-up reply: the task with the returned id is removed from MilitaryExploitsData,
/// then MilitaryExploitsMediator redraws its task list.
/// </summary>
public class MilitarysGiveUpReceive : BaseReceive
{
    public MilitarysGiveUpReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        MilitarysGiveUpMessageVo militarysGiveUpMessageVo = baseMessageVo as MilitarysGiveUpMessageVo;

        MilitaryExploitsData.Ins.RemoveMilitary(militarysGiveUpMessageVo.id);
        MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().UpdateMilitarys();
    }
}
