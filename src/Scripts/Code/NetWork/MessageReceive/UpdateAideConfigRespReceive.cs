/*
 * Routes a switch-update reply to the matching PrivilegeAssistantData list by type.
 */
using UnityEngine;

public class UpdateAideConfigRespReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UpdateAideConfigRespMessageVo resp = baseMessageVo as UpdateAideConfigRespMessageVo;
        // Only types 1 (affairs) and 3 (buildings) are applied; any other type is ignored.
        if (resp.type == 1)
        {
            PrivilegeAssistantData.Ins.UpdateOpenAffairTypeData(resp.switchs);
        }
        else if (resp.type == 3)
        {
            PrivilegeAssistantData.Ins.UpdateOpenBuildingTypeData(resp.switchs);
        }
    }
}
