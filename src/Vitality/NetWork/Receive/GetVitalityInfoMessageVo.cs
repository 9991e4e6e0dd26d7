/*
 * Full vitality snapshot: the current vitality value, task states and milestone box states, each
 * tagged with its message member index.
 */
using System.Collections.Generic;

public class GetVitalityInfoMessageVo : BaseMessageVo
{
    //活跃度值
    [MessageMemberAttribute(1)]
    public int vitalNum;

    //活跃任务信息
    [MessageMemberAttribute(2)]
    public List<TaskMessageVo> vitaltasks = new List<TaskMessageVo>();

    //活跃度任务信息
    [MessageMemberAttribute(3)]
    public List<TaskMessageVo> vitalNumtasks = new List<TaskMessageVo>();
}
