/// <summary>
/// Applies a construction-finished notice by passing its building message to
/// BuildingData.UpdateBuilding; nothing else is updated.
/// </summary>
public class BuildingConstractFinishNotifyReceive:BaseReceive
{
    public BuildingConstractFinishNotifyReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BuildingConstractFinishNotifyMessageVo vo = baseMessageVo as BuildingConstractFinishNotifyMessageVo;

        BuildingData.Ins.UpdateBuilding(vo.building);
    }
}
