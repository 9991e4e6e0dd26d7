/*
 * Handles the cancel-construction reply by storing the returned resources first, then the building
 * state, in their shared data stores.
 */
using UnityEngine;

public class CancelConstructionReceive : BaseReceive
{
    public CancelConstructionReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        CancelConstructionMessageVo vo = baseMessageVo as CancelConstructionMessageVo;

        ResourceData.Ins.UpdateResource(vo.resource);

        BuildingData.Ins.UpdateBuilding(vo.building);
    }
}
