/*
 * Defines the request and reply messages for handbook tasks and the handlers that store their
 * results. The tasks request has no fields; its reply's task list is merged into HandbookData. The
 * claim request carries one task id. Its reply shows a tip for each rewarded item, updates
 * resources and merges the changed task, and that merge makes HandbookData raise its change
 * delegate.
 */
using System.Collections.Generic; 

public class GetHandBookTasksSendVo : BaseSendVo
{
    public GetHandBookTasksSendVo() { }
}

public class GetHandBookTasksMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<TaskMessageVo> tasks = new List<TaskMessageVo>();

    public GetHandBookTasksMessageVo() { }
}

public class GetHandBookTasksReceive : BaseReceive
{
    public GetHandBookTasksReceive() { }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetHandBookTasksMessageVo getHandBookTasksMessageVo = baseMessageVo as GetHandBookTasksMessageVo;

        // The list is merged one task at a time, so the change delegate fires once per task.
        HandbookData.Ins.UpdateTaskMessageVo(getHandBookTasksMessageVo.tasks);
    }
}

public class ReceiveHandBookTaskRewardSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int taskId;

    public ReceiveHandBookTaskRewardSendVo() { }
}

public class ReceiveHandBookTaskRewardMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<ShowItemMessageVo> rewards = new List<ShowItemMessageVo>();

    [MessageMemberAttribute(2)]
    public ResourceMessageVo resource;

    [MessageMemberAttribute(3)]
    public TaskMessageVo task;

    public ReceiveHandBookTaskRewardMessageVo() { }
}

public class ReceiveHandBookTaskRewardReceive : BaseReceive
{
    public ReceiveHandBookTaskRewardReceive() { }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReceiveHandBookTaskRewardMessageVo receiveHandBookTaskRewardMessageVo = baseMessageVo as ReceiveHandBookTaskRewardMessageVo;

        foreach (ShowItemMessageVo item in receiveHandBookTaskRewardMessageVo.rewards)
        {
            // One tip window opens for each reward item, and every one gets the same timing and
            // offset arguments.
            MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0f, -200f);
        }

        ResourceData.Ins.UpdateResource(receiveHandBookTaskRewardMessageVo.resource);
        // The task is merged last, so listeners of the change delegate see the resources already
        // updated.
        HandbookData.Ins.UpdateTaskMessageVo(receiveHandBookTaskRewardMessageVo.task);
    }
}
