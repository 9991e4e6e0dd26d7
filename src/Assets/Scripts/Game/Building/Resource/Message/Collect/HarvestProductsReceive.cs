/*
 * Handles the harvest reply. It sets the local building's last collect time to server time, stores
 * the resources and the building, then plays a food sound or, failing that, a coin sound.
 */
using UnityEngine;

public class HarvestProductsReceive : BaseReceive
{
    public HarvestProductsReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        HarvestProductsMessageVo vo = baseMessageVo as HarvestProductsMessageVo;

        BuildingVo buildingvo = BuildingData.Ins.GetBuilding(vo.building.buildingid);
        buildingvo.lastCollectTime = Game.Ins.serverTime;//计时
        ResourceData.Ins.UpdateResource(vo.resource);

        BuildingData.Ins.UpdateBuilding(vo.building);

        if (vo.resource!=null&&vo.resource.role!=null)
        {
            // Food is checked first, so a reply that changes both food and coin plays only the
            // food sound.
            if (vo.resource.role.food!=0)
            {
                SoundManager.Ins.sePlayer.PlaySE("ui_liangcao");
            }
            else if (vo.resource.role.coin != 0)
            {
                SoundManager.Ins.sePlayer.PlaySE("ui_yinbi");
            }
        }
    }
}
