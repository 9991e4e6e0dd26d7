/*
 * Applies a claim reply. It updates the box entry, which raises the per-box listener, and then
 * updates the player's resources.
 */
using UnityEngine;

public class ReceiveVitalityAwardReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReceiveVitalityAwardMessageVo messageVo = baseMessageVo as ReceiveVitalityAwardMessageVo;

        VitalityData.Ins.UpdateVitalityNum(messageVo.task);

        ResourceData.Ins.UpdateResource(messageVo.resource);
    }
}
