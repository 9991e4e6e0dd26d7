/// <summary>
/// Applies a pushed batch of military flags one by one through BattleFlagData's list overload.
/// </summary>
public class PushPropFlagsReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushPropFlagsMessageVo data = baseMessageVo as PushPropFlagsMessageVo;

        BattleFlagData.Ins.UpdateMilitiaryFlag(data.miliflags);
    }
}
