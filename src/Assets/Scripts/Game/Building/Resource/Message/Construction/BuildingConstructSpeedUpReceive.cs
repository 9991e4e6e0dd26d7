/*
 * Handles the speed-up reply: it stores the building, then the resources, and then plays the
 * speed-up sound.
 */
using UnityEngine;

public class BuildingConstructSpeedUpReceive : BaseReceive
{
    public BuildingConstructSpeedUpReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BuildingConstructSpeedUpMessageVo vo = baseMessageVo as BuildingConstructSpeedUpMessageVo;

        BuildingData.Ins.UpdateBuilding(vo.building);

        ResourceData.Ins.UpdateResource(vo.resource);
        SoundManager.Ins.sePlayer.PlaySE("ui_jianzaojiasu");
    }
}
