/*
 * Passes every pushed wheel disc to GrainPrintingData.UpdateWheelDiscs, which fires
 * updateWheelDiscDelegate once per disc.
 */
using UnityEngine;

public class PushWheelDiscReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushWheelDiscMessageVo messageVo = baseMessageVo as PushWheelDiscMessageVo;
        GrainPrintingData.Ins.UpdateWheelDiscs(messageVo.wheelDiscs);
    }
}
