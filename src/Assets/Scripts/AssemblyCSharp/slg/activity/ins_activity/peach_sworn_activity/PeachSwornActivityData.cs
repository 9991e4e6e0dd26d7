/*
 * Holds the peach-sworn activity's task records keyed by task id, filled from the task lists
 * InsideActivityData forwards for that type. It notifies the panel through two delegates, one per
 * changed task and one for a full redraw, and sends the panel's purchase request.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class PeachSwornActivityData: BaseData
{
    public System.Action UpdatePeachSwornActivityDelegate;

    public System.Action<TaskMessageVo,ActivityType> UpdatePeachSwornActivityItemDelegate;

    public Dictionary<int, InsActTaskVo> dicInsTaskItem_Vo = new Dictionary<int, InsActTaskVo>();

    public static PeachSwornActivityData Ins
    {
        get { return DataManager.Ins.GetBaseData<PeachSwornActivityData>(); }
    }

    /// <summary>
    /// Subscribers are dropped with the records, so an open panel must subscribe again.
    /// </summary>
    public override void Reset()
    {
        dicInsTaskItem_Vo.Clear();
        UpdatePeachSwornActivityDelegate = null;
        UpdatePeachSwornActivityItemDelegate = null;
    }

    public void SendTYJYBuyReq(int activityid, int type)
    {
        TYJYBuyReqSendVo req = new TYJYBuyReqSendVo();
        req.activityid = activityid;
        req.type = type;
        NetManager.Ins.SendSocket(req);
    }

    #region 更新任务
    public void UpdatePeachSwornActivity()
    {
        if (UpdatePeachSwornActivityDelegate != null)
        {
            UpdatePeachSwornActivityDelegate();
        }
    }

    public void UpdatePeachSwornActivity(List<TaskMessageVo> taskMessageVoList, ActivityType type)
    {
        foreach (TaskMessageVo taskMessageVo in taskMessageVoList)
        {
            UpdatePeachSwornActivity(taskMessageVo, type);
        }
    }

    /// <summary>
    /// An existing record updates its stored message in place, or adopts this one if it has none. A
    /// new id is recorded only when an activity of the given type exists; otherwise null is
    /// returned and no one is notified. UpdateInfo then runs on the record, and subscribers receive
    /// the incoming message, not the stored one.
    /// </summary>
    public InsActTaskVo UpdatePeachSwornActivity(TaskMessageVo taskMessageVo, ActivityType type)
    {
        if (taskMessageVo == null)
        {
            return null;
        }
        int taskID = taskMessageVo.taskId;
        if (dicInsTaskItem_Vo.ContainsKey(taskID))
        {
            if (dicInsTaskItem_Vo[taskID].messageVo != null)
            {
                dicInsTaskItem_Vo[taskID].messageVo.UpdateData(taskMessageVo);
            }
            else
            {
                dicInsTaskItem_Vo[taskID].messageVo = taskMessageVo;
            }
        }
        else
        {
            InsideActVo actVo = InsideActivityData.Ins.GetActivityByActType(type);
            if (actVo != null)
            {
                InsActTaskVo vo = new InsActTaskVo(taskID, taskMessageVo, actVo.actId);
                dicInsTaskItem_Vo.Add(taskID, vo);
            }
            else
            {
                return null;
            }
        }
        dicInsTaskItem_Vo[taskID].UpdateInfo();
        if (UpdatePeachSwornActivityItemDelegate != null)
        {
            UpdatePeachSwornActivityItemDelegate(taskMessageVo, type);
        }
        return dicInsTaskItem_Vo[taskID];
    }
    #endregion
}
