/// <summary>
/// Applies the returned resources, then resets each military technology to level 0 through
/// ClearMilitaryTechnologyVo, which notifies listeners.
/// </summary>
public class ResetTechnologyReceive : BaseReceive {

    public ResetTechnologyReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ResetTechnologyMessageVo messageVo = baseMessageVo as ResetTechnologyMessageVo;
        ResourceData.Ins.UpdateResource(messageVo.resource);
        BuildingTechnologyData.Ins.ClearMilitaryTechnologyVo();
    }
}
