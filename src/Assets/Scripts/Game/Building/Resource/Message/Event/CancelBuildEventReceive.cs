/*
 * Handles a cancelled building event. It updates the building and the shared event counters, shows
 * the event's tip text if there is one, and shows one item tip per award. The resources are stored
 * last.
 */
using UnityEngine;

public class CancelBuildEventReceive : BaseReceive
{
    public CancelBuildEventReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        CancelBuildEventMessageVo vo = baseMessageVo as CancelBuildEventMessageVo;

        BuildingData.Ins.UpdateBuilding(vo.building);

        BuildingData.Ins.UpdateBuildEventGlobalParas(vo.buildEventInfo);

        if (vo.building!=null)
        {
            BuildEventConfigVo buildEventConfigVo = BuildingData.Ins.GetBuildEventConfig(vo.building);
            if (buildEventConfigVo != null)
            {
                if (!string.IsNullOrEmpty(buildEventConfigVo.tips))
                {
                    MediatorManager.Ins.OpenTipsMediator(buildEventConfigVo.tips);
                }
            }
        }

        // The awards list is looped over with no null check, so the reply must carry a list,
        // though it may be empty. Each award gets the same fixed timing and offset arguments.
        foreach (var vo1 in vo.awards)
        {
            MediatorManager.Ins.OpenTipItemMediator(vo1.itemId, vo1.itemNum, 3f, 0.5f, 0f, -200f);
        }

        ResourceData.Ins.UpdateResource(vo.resource);
    }
}
