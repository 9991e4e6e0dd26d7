/// <summary>
/// Applies pushed merit data: MilitaryExploitsData takes the new merit, then
/// MilitaryExploitsMediator refreshes its merit view via UpdaterMerit.
/// </summary>
public class PushMeritDataReceive : BaseReceive
{
    public PushMeritDataReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushMeritDataMessageVo messageVo = baseMessageVo as PushMeritDataMessageVo;

        MilitaryExploitsData.Ins.UpdateMeritInfo(messageVo.merit);
        MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().UpdaterMerit();
    }
}
