/// <summary>
/// On a successful reply, casts the message and passes its guard list to GuardData.UpdateGuard.
/// </summary>
public class GetGuardTreamReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
         GetGuardTreamMessageVo tmpBaseMessageVo = baseMessageVo as GetGuardTreamMessageVo;
         GuardData.Ins.UpdateGuard(tmpBaseMessageVo.team);
    }
}
