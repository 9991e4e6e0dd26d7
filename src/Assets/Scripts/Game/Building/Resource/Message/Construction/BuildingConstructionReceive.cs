/*
 * Handles the start-construction reply. It stores the resources and the building and plays the
 * start sound. For an auto-build, it also shows an assistant bubble that names the building.
 */
using UnityEngine;

public class BuildingConstructionReceive : BaseReceive
{
    public BuildingConstructionReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BuildingConstructionMessageVo vo = baseMessageVo as BuildingConstructionMessageVo;

        ResourceData.Ins.UpdateResource(vo.resource);
        BuildingData.Ins.UpdateBuilding(vo.building);
        SoundManager.Ins.sePlayer.PlaySE("ui_jianzaokaishi");

        if (vo.building.isAuto)
        {
            //建筑开始提示
            TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(106);
            if(tipsConfigVo!=null)
            {
                BuildingConfigVo buildingConfigVo = ConfigManager.Ins.Get<BuildingConfigVo>(vo.building.buildingid);
                if (buildingConfigVo!=null)
                {
                    // Every '%s' in the text of tip 106 becomes the localized building name. If
                    // the tip config or the building config is missing, no bubble is shown.
                    string tipsstr = tipsConfigVo.text.Replace("%s", buildingConfigVo.name);
                    AssistantBubbleData.Ins.UpdateBubble(tipsstr, false);
                }
            }
        }
    }
}
