/*
 * Applies an upgrade reply: resources first, then the source and the resulting grain printing. It
 * then fires LevelUpGrainPrintDelegate with true, so those listeners run before the global
 * properties and the team fighting refresh are updated.
 */
using UnityEngine;

public class UpgradeGrainPrintingReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GrainPrintingUpgradeMessageVo messageVo = baseMessageVo as GrainPrintingUpgradeMessageVo;
        ResourceData.Ins.UpdateResource(messageVo.resource);
        GrainPrintingData.Ins.UpdateGrainPrint(messageVo.grainPrinting);
        GrainPrintingData.Ins.UpdateGrainPrint(messageVo.nextGrainPrinting);
        GrainPrintingData.Ins.LevelUpGrainPrintDel(true);
        StrategicsData.Ins.UpdateGlobalProperty(messageVo.grainPrintingProps);
        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
