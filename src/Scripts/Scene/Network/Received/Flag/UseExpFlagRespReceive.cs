/// <summary>
/// Handles an exp flag reply: resources are updated first, then the flag is stored and its
/// listeners are called.
/// </summary>
public class UseExpFlagRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UseExpFlagRespMessageVo data = baseMessageVo as UseExpFlagRespMessageVo;

        ResourceData.Ins.UpdateResource(data.resource);
        BattleFlagData.Ins.UpdateExpFlag(data.flag);
    }
}
