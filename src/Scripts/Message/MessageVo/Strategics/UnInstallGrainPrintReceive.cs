/*
 * Applies an uninstall reply in the same order as GrainPrintingOperateAllReceive: grain printing
 * counts, then the wheel disc, then global properties, then UpdateTeamFighting(true). The
 * optionType field is not read.
 */
using UnityEngine;

public class UnInstallGrainPrintReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UnInstallGrainPrintMessageVo messageVo = baseMessageVo as UnInstallGrainPrintMessageVo;
        GrainPrintingData.Ins.UpdateGrainPrintings(messageVo.grainPrintingList);
        GrainPrintingData.Ins.UpdateWheelDisc(messageVo.wheelDisc);
        StrategicsData.Ins.UpdateGlobalProperty(messageVo.grainPrintingProps);
        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
