/*
 * Change push: the new vitality value, the one changed task, and the box states.
 */
using System.Collections.Generic;

public class VitalTaskChangedNotifyMessageVo : BaseMessageVo
{
    //活跃度值
    [MessageMemberAttribute(1)]
    public int vitalNum;

    //活跃度任务
    [MessageMemberAttribute(2)]
    public TaskMessageVo vitaltask;

    //活跃度任务信息
    [MessageMemberAttribute(3)]
    public List<TaskMessageVo> vitalNumtasks;
}
