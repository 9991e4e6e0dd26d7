/// <summary>
/// Applies a flag change response: replaces the current role data, then fires FlagData's change
/// delegate.
/// </summary>
public class ChangeArmyFlagRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ChangeArmyFlagRespMessageVo changeArmyFlagRespMessageVo = baseMessageVo as ChangeArmyFlagRespMessageVo;
        RoleData.Ins.UpdateCurRole(changeArmyFlagRespMessageVo.role);//当前武将数据
        FlagData.Ins.RefreshChangeArmyFlag();
    }
}
