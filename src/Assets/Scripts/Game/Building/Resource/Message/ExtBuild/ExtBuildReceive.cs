/*
 * Handles the extension reply. It stores the building, refreshes the extension technology effects
 * and stores the resources. Then it tells BuildingMediator which building id was extended.
 */
using UnityEngine;

public class ExtBuildReceive : BaseReceive
{
    public ExtBuildReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ExtBuildMessageVo vo = baseMessageVo as ExtBuildMessageVo;

        BuildingData.Ins.UpdateBuilding(vo.build);

		//更新建筑效果
		BuildingTechnologyData.Ins.UpdateExtendTechnology();

        ResourceData.Ins.UpdateResource(vo.resource);

        MediatorManager.Ins.GetBaseMediator<BuildingMediator>().BuildingExtendSuccess(vo.build.buildingid);
    }
}
