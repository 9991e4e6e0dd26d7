
/// <summary>
/// Applies the add-guard reply: role and general first, then the team, whose update fires the
/// redraw and red-point check that read them.
/// </summary>
public class AddGuardGeneralReceive : BaseReceive
{
    // Use this for initialization
    public AddGuardGeneralReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        AddGuardGeneralMessageVo vo = baseMessageVo as AddGuardGeneralMessageVo;

        RoleData.Ins.UpdateCurRole(vo.role);
        GeneralData.Ins.UpdateGeneral(vo.general, true);
        GuardData.Ins.UpdateGuard(vo.team);
    }
}
