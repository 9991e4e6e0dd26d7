/// <summary>
/// Handles a military flag reply: resources are updated first, then the flag is stored and the
/// battle and current-role listeners are called.
/// </summary>
public class UseMilitaryFlagRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UseMilitaryFlagRespMessageVo data = baseMessageVo as UseMilitaryFlagRespMessageVo;

        ResourceData.Ins.UpdateResource(data.resource);
        BattleFlagData.Ins.UpdateMilitiaryFlag(data.flag);
    }
}
