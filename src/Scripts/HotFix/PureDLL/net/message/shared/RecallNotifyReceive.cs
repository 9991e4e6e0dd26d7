
/// <summary>
/// Applies a recall notice: the general first, then the guard team, whose update fires
/// updateGuardDelegate.
/// </summary>
public class RecallNotifyReceive : BaseReceive
{
    // Use this for initialization
    public RecallNotifyReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        RecallNotifyMessageVo vo = baseMessageVo as RecallNotifyMessageVo;

        GeneralData.Ins.UpdateGeneral(vo.general, true);
        GuardData.Ins.UpdateGuard(vo.team);
    }
}
