/// <summary>
/// Handles the merit-info reply: it stores the merit in MilitaryExploitsData, then refreshes the
/// merit display of MilitaryExploitsMediator.
/// </summary>
public class MeritInfoReceive : BaseReceive
{
    public MeritInfoReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        MeritInfoMessageVo messageVo = baseMessageVo as MeritInfoMessageVo;

        MilitaryExploitsData.Ins.UpdateMeritInfo(messageVo.merit);
        MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().UpdaterMerit();
    }
}
