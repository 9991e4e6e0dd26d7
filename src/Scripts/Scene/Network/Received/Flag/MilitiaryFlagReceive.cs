/// <summary>
/// Passes received military flag messages to UpdateMilitiaryFlag, which ignores null from a failed
/// cast.
/// </summary>
public class MilitiaryFlagReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        MilitiaryFlagMessageVo data = baseMessageVo as MilitiaryFlagMessageVo;

        BattleFlagData.Ins.UpdateMilitiaryFlag(data);
    }
}
