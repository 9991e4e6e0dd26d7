/// <summary>
/// Applies a pushed batch of changed tasks: the whole list goes to
/// MilitaryExploitsData.UpdateMilitarysInfo, then MilitaryExploitsMediator redraws its task list.
/// </summary>
public class PushMilitarysDataReceive : BaseReceive
{
    public PushMilitarysDataReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushMilitarysDataMessageVo pushMilitarysDataMessageVo = baseMessageVo as PushMilitarysDataMessageVo;

        MilitaryExploitsData.Ins.UpdateMilitarysInfo(pushMilitarysDataMessageVo.militarys);
        MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().UpdateMilitarys();
    }
}
