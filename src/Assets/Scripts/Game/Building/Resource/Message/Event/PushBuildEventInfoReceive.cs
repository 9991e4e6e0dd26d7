/// <summary>
/// Applies a pushed event-info message by handing its BuildEventInfo to BuildingData's global event
/// parameters.
/// </summary>
public class PushBuildEventInfoReceive : BaseReceive
{
    public PushBuildEventInfoReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushBuildEventInfoMessageVo vo = baseMessageVo as PushBuildEventInfoMessageVo;

        BuildingData.Ins.UpdateBuildEventGlobalParas(vo.buildEventInfo);
    }
}
