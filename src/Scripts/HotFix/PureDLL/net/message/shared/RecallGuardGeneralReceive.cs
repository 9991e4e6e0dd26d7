
/// <summary>
/// Applies the recall reply: general before team, so the redraw fired by UpdateGuard sees the
/// updated general; resources come last.
/// </summary>
public class RecallGuardGeneralReceive : BaseReceive
{
    // Use this for initialization
    public RecallGuardGeneralReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        RecallGuardGeneralMessageVo vo = baseMessageVo as RecallGuardGeneralMessageVo;

        GeneralData.Ins.UpdateGeneral(vo.general, true);
        GuardData.Ins.UpdateGuard(vo.team);
        ResourceData.Ins.UpdateResource(vo.resource);
    }
}
