/// <summary>
/// Applies a manual event-refresh reply. It stores the shared event counters first, then the
/// building message, then the returned resources, each in its data store.
/// </summary>
public class RefreshBuildEventReceive : BaseReceive
{
    public RefreshBuildEventReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        RefreshBuildEventMessageVo vo = baseMessageVo as RefreshBuildEventMessageVo;

        BuildingData.Ins.UpdateBuildEventGlobalParas(vo.buildEventInfo);

        BuildingData.Ins.UpdateBuilding(vo.buildingMessageVo);

        ResourceData.Ins.UpdateResource(vo.resources);
    }
}
