/*
 * Keeps the client copy of shop-activity tasks, keyed by taskId, and reports changes to listeners
 * through two delegates. The single-task UpdateShopActivity merges a server task into
 * dicInsTaskItem_Vo and calls UpdateInfo on the entry. It then passes the task to
 * InsideActivityData and raises the per-item delegate. The list overload does this for each task
 * in order. Reset clears both delegates and the dictionary, so listeners have to subscribe again
 * after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopActivityData : BaseData
{
    public Action<ActivityType> UpdateShopActivityDelegate;

    //更新任务项
    public Action<TaskMessageVo, ActivityType> UpdateShopActivityItemDelegate;

    //taskId-InsActTaskVo 活动任务与活动数据集（任务id）
    public Dictionary<int, InsActTaskVo> dicInsTaskItem_Vo = new Dictionary<int, InsActTaskVo>();

    /// <summary>
    /// Fetched from DataManager on each access rather than kept in a field.
    /// </summary>
    public static ShopActivityData Ins
    {
        get {return DataManager.Ins.GetBaseData<ShopActivityData>(); }
    }

    public override void Reset()
    {
        UpdateShopActivityDelegate = null;
        UpdateShopActivityItemDelegate = null;

        dicInsTaskItem_Vo.Clear();
    }

    public void UpdateShopActivity(ActivityType type)
    {
        if (UpdateShopActivityDelegate != null)
        {
            UpdateShopActivityDelegate(type);
        }
    }

    public void UpdateShopActivity(List<TaskMessageVo> taskMessageVoList, ActivityType type)
    {
        //a copy: the list can be the activity's own task list (InsideActivityData.UpdateActivityTasks), which each update writes into
        foreach (var t in taskMessageVoList.ToArray())
        {
            UpdateShopActivity(t, type);
        }
    }

    /// <summary>
    /// An existing entry is updated in place, so anything holding that InsActTaskVo sees the new
    /// values. A new entry is created only when an activity of this type exists. Returns the stored
    /// entry.
    /// </summary>
    public InsActTaskVo UpdateShopActivity(TaskMessageVo taskMessageVo, ActivityType type)
    {
        if (taskMessageVo == null)
        {
            return null;
        }

        int taskId = taskMessageVo.taskId;
        if (dicInsTaskItem_Vo.ContainsKey(taskId))
        {
            if (dicInsTaskItem_Vo[taskId].messageVo != null)
            {
                dicInsTaskItem_Vo[taskId].messageVo.UpdateData(taskMessageVo);
            }
            else
            {
                dicInsTaskItem_Vo[taskId].messageVo = taskMessageVo;
            }
        }
        else
        {
            InsideActVo insideAct = InsideActivityData.Ins.GetActivityByActType(type);
            if (insideAct != null)
            {
                InsActTaskVo data = new InsActTaskVo(taskId, taskMessageVo, insideAct.actId);
                dicInsTaskItem_Vo.Add(taskId, data);
            }
        }

        // UpdateInfo runs after the merge, so it works from the newest message data.
        dicInsTaskItem_Vo[taskId].UpdateInfo();

        //内政活动其他信息更新
        InsideActVo insVo = InsideActivityData.Ins.GetActivityByActType(type);
        if (insVo != null)
        {
            InsideActivityData.Ins.UpdateActivityTask(taskMessageVo, insVo.actId, false);
        }

        if (UpdateShopActivityItemDelegate != null)
        {
            UpdateShopActivityItemDelegate(taskMessageVo, type);
        }

        return dicInsTaskItem_Vo[taskId];
    }

    /// <summary>
    /// Entries whose taskId is 0 are left out of the result.
    /// </summary>
    public List<InsActTaskVo> GetInsShopTaskList()
    {
        List<InsActTaskVo> list = new List<InsActTaskVo>();
        foreach (var messageVo in dicInsTaskItem_Vo.Values)
        {
            if (messageVo.taskId != 0)
            {
                list.Add(messageVo);
            }
        }

        return list;
    }
}
