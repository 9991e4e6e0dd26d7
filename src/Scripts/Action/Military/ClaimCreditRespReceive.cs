/// <summary>
/// Handles the claim-credit reply. It stores the returned merit in MilitaryExploitsData, then has
/// MilitaryExploitsMediator redraw the merit and run its claim-success step, in that order.
/// </summary>
public class ClaimCreditRespReceive : BaseReceive
{
    public ClaimCreditRespReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ClaimCreditRespMessageVo claimCreditRespMessageVo = baseMessageVo as ClaimCreditRespMessageVo;

        MilitaryExploitsData.Ins.UpdateMeritInfo(claimCreditRespMessageVo.merit);
        MilitaryExploitsMediator mediator = MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>();
        mediator.UpdaterMerit();
        mediator.ClaimCreditSuccess();
    }
}
