/*
 * Box claim request, filled by SendReceiveVitalityAward with the box's task id.
 */
using UnityEngine;

public class ReceiveVitalityAwardSendVo : BaseSendVo
{
    //任务类型（传任务表Id）
    [MessageMemberAttribute(1)]
    public int taskID;
}
