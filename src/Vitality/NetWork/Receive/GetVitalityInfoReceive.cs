/*
 * Applies a full snapshot to VitalityData in order: value, then task list, then box list. Each
 * step raises its own listeners.
 */
using UnityEngine;

public class GetVitalityInfoReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetVitalityInfoMessageVo messageVo = baseMessageVo as GetVitalityInfoMessageVo;

        VitalityData.Ins.UpdateVitalityValue(messageVo.vitalNum);
        VitalityData.Ins.UpdateVitality(messageVo.vitaltasks);
        VitalityData.Ins.UpdateVitalityNum(messageVo.vitalNumtasks);
    }
}
