/// <summary>
/// Passes received exp flag messages to UpdateExpFlag, which ignores null from a failed cast.
/// </summary>
public class ExpFlagReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ExpFlagMessageVo data = baseMessageVo as ExpFlagMessageVo;

        BattleFlagData.Ins.UpdateExpFlag(data);
    }
}
