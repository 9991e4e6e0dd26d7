/*
 * Applies a successful operate reply in a fixed order: grain printing counts first, then the wheel
 * disc, then global properties. Finally it calls UpdateTeamFighting(true). The operation type
 * field is not read.
 */
using UnityEngine;

public class GrainPrintingOperateAllReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GrainPrintingOperateAllMessageVo messageVo = baseMessageVo as GrainPrintingOperateAllMessageVo;

        GrainPrintingData.Ins.UpdateGrainPrintings(messageVo.grainPrintingList);
        GrainPrintingData.Ins.UpdateWheelDisc(messageVo.wheelDisc);
        StrategicsData.Ins.UpdateGlobalProperty(messageVo.grainPrintingProps);
        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
