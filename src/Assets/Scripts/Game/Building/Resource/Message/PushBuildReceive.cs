/*
 * Applies the pushed list of every player building by passing the whole list to
 * BuildingData.UpdateBuilding.
 */
using UnityEngine;

public class PushBuildReceive : BaseReceive
{
    public PushBuildReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushBuildMessageVo vo = baseMessageVo as PushBuildMessageVo;

        BuildingData.Ins.UpdateBuilding(vo.builds);
    }
}
