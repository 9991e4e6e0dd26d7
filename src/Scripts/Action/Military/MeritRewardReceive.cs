/// <summary>
/// Handles the merit-reward reply: the returned merit replaces the stored one before
/// MilitaryExploitsMediator redraws it through UpdaterMerit.
/// </summary>
public class MeritRewardReceive : BaseReceive
{
    public MeritRewardReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        MeritRewardMessageVo messageVo = baseMessageVo as MeritRewardMessageVo;

        MilitaryExploitsData.Ins.UpdateMeritInfo(messageVo.merit);
        MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().UpdaterMerit();
    }
}
