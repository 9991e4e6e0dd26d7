/*
 * Keeps the sign-in tasks by task id and notifies the window. UpdateSign merges server task
 * messages into existing entries, or creates entries for the SevenSign activity. It then refreshes
 * the entry and raises UpdateSignDelegate with the task id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SignData : BaseData
{
    //签到
    public Action<int> UpdateSignDelegate;
    public Action<TaskMessageVo> UpdateSignItemDelegate;

    public Dictionary<int, ActTaskVo> dicSignItem_Vo = new Dictionary<int, ActTaskVo>();

    public static SignData Ins
    {
        get { return DataManager.Ins.GetBaseData<SignData>(); }
    }

    /// <summary>
    /// Clearing the delegates drops every subscriber, so a window opened afterwards must subscribe
    /// again.
    /// </summary>
    public override void Reset()
    {
        UpdateSignDelegate = null;
        UpdateSignItemDelegate = null;
        dicSignItem_Vo.Clear();
    }

    public void UpdateSign(List<TaskMessageVo> taskMessageVoList)
    {
        foreach (TaskMessageVo taskMessageVo in taskMessageVoList)
        {
            UpdateSign(taskMessageVo);
        }
    }

    public ActTaskVo UpdateSign(TaskMessageVo taskMessageVo)
    {
        if (taskMessageVo == null)
            return null;
        int taskId = taskMessageVo.taskId;
        // An existing entry keeps its object: its message is updated in place, or set if it has
        // none.
        if (dicSignItem_Vo.ContainsKey(taskId))
        {
            if (dicSignItem_Vo[taskId].messageVo != null)
            {
                dicSignItem_Vo[taskId].messageVo.UpdateData(taskMessageVo);
            }
            else
            {
                dicSignItem_Vo[taskId].messageVo = taskMessageVo;
            }
        }
        else
        {
            // A new task id is stored only while the SevenSign activity exists; otherwise the
            // method returns null without notifying.
            DBOActVo activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.SevenSign);
            if (activityVo != null)
            {
                ActTaskVo actTaskVo = new ActTaskVo(taskId, taskMessageVo, activityVo.actId);
                dicSignItem_Vo.Add(taskId, actTaskVo);
            }
        }
        if (!dicSignItem_Vo.ContainsKey(taskId))
            return null;
        dicSignItem_Vo[taskId].UpdateInfo();
        if (UpdateSignDelegate != null)
            UpdateSignDelegate(taskId);

        return dicSignItem_Vo[taskId];
    }

    //获得排序后的签到任务
    public List<ActTaskVo> GetSignSortedList()
    {
        List<ActTaskVo> list = new List<ActTaskVo>();
        foreach (ActTaskVo actTask in dicSignItem_Vo.Values)
        {
            list.Add(actTask);
        }
        // Sorts a new list with ActTaskVo's default comparison; the dictionary itself is not
        // reordered.
        list.Sort();
        return list;
    }
}
