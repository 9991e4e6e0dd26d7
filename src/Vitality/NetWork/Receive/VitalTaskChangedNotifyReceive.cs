/*
 * Applies a change push: boxes first, then the value, then the single task. The task is wrapped in
 * a one-item list so the list overload runs and UpdateVitalityDelegate fires once; a null task is
 * skipped but still fires it.
 */
using System.Collections.Generic;
using UnityEngine;

public class VitalTaskChangedNotifyReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        VitalTaskChangedNotifyMessageVo messageVo = baseMessageVo as VitalTaskChangedNotifyMessageVo;

        VitalityData.Ins.UpdateVitalityNum(messageVo.vitalNumtasks);
        VitalityData.Ins.UpdateVitalityValue(messageVo.vitalNum);

        List<TaskMessageVo> tmpTaskList = new List<TaskMessageVo>();
        tmpTaskList.Clear();
        tmpTaskList.Add(messageVo.vitaltask);

        VitalityData.Ins.UpdateVitality(tmpTaskList);
    }
}
