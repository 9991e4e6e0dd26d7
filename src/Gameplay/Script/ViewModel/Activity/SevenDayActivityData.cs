/*
 * Holds the seven-day activity's tasks in a day → tab → task id map built from server task
 * messages, along with the selected day and tab and the server's current day. Day, tab and slot
 * are read from the digits of the task id. Tab keys keep the day digit, so tab key 23 belongs to
 * day 2, and its dicActs key is 3400 + 23. UpdateSevenDayActivity fills or refreshes entries,
 * UpdateConfig attaches config to the tasks and moves the selection, and UpdateSevenDayOtherData
 * moves the selection to the server day. Each of these reports its change through one of three
 * delegates, and GetActivityTaskList rewrites sortParam1 so the view can read param1 values by
 * list position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selected day and tab with their task list, shared through SevenDayActivityData.Ins and read
/// by the task view's click handler.
/// </summary>
public class CurSevenDayMessageVo
{
    public int curDay;
    public int curTab;
    public List<InsActTaskVo> curInsActTaskVoList = new List<InsActTaskVo>();

    /// <summary>
    /// The day and tab are always stored. The task list is rebuilt only when both exist in the map
    /// and the activity has a dicActs entry at 3400 + tab; that entry is first passed to
    /// UpdateInfoBySevenDay.
    /// </summary>
    public void UpdateInfo(int day, int tab)
    {
        this.curDay = day;
        this.curTab = tab;

        if (SevenDayActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(day) &&
            SevenDayActivityData.Ins.dicInsTaskItem_Vo[day].ContainsKey(tab))
        {
            InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SevenDayHappy);
            if (insideActVo != null && insideActVo.messageVo != null)
            {
                int dicKey = 3400 + tab;
                if (insideActVo.messageVo.dicActs.ContainsKey(dicKey))
                {
                    insideActVo.messageVo.UpdateInfoBySevenDay(insideActVo.messageVo.dicActs[dicKey]);
                    this.curInsActTaskVoList = SevenDayActivityData.Ins.GetActivityTaskList(day, tab);
                }
            }
        }
    }
}

public class SevenDayActivityData : BaseData
{
    /// <summary>
    /// Day reported by the server. It stays 0 until UpdateSevenDayOtherData sets it, and the view
    /// treats 0 as no day limit.
    /// </summary>
    public int curSevenDayDay = 0;
    /// <summary>
    /// Keyed by day, then tab (the day digit followed by the tab digit), then task id. Entries are
    /// created only by UpdateSevenDayActivity.
    /// </summary>
    public Dictionary<int, Dictionary<int, Dictionary<int, InsActTaskVo>>> dicInsTaskItem_Vo = new Dictionary<int, Dictionary<int, Dictionary<int, InsActTaskVo>>>();
    public CurSevenDayMessageVo curSevenDayMessageVo = new CurSevenDayMessageVo();

    public Action<TaskMessageVo, ActivityType> UpdateSevenDayActivityItemDelegate;
    public Action UpdateSevenDayActivityDelegate;
    public Action<int, int> UpdateSevenDayActivityConfigDelegate;

    public static SevenDayActivityData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<SevenDayActivityData>();
        }
    }

    /// <summary>
    /// Clears the tasks, the selection and the server day, and drops the item and activity
    /// listeners.
    /// </summary>
    public override void Reset()
    {
        dicInsTaskItem_Vo.Clear();
        curSevenDayMessageVo = new CurSevenDayMessageVo();
        UpdateSevenDayActivityItemDelegate = null;
        UpdateSevenDayActivityDelegate = null;
        curSevenDayDay = 0;
    }

    public void UpdateSevenDayActivity(List<TaskMessageVo> taskMessageVoList, ActivityType type)
    {
        foreach (TaskMessageVo taskMessageVo in taskMessageVoList)
        {
            UpdateSevenDayActivity(taskMessageVo, type);
        }
    }

    /// <summary>
    /// A null message is ignored. A task whose id gives day or tab 0 is not stored, but the item
    /// delegate still fires for it.
    /// </summary>
    public void UpdateSevenDayActivity(TaskMessageVo taskMessageVo, ActivityType type)
    {
        if (taskMessageVo == null)
        {
            return;
        }
        int taskId = taskMessageVo.taskId;
        // Task 342305 gives day 2 and tab 23.
        int day = GetDayIDByTaskID(taskMessageVo.taskId);
        int tab = GetTabIDByTaskID(taskMessageVo.taskId);
        if (day != 0 && tab != 0)
        {
            if (dicInsTaskItem_Vo.ContainsKey(day))
            {
                if (dicInsTaskItem_Vo[day].ContainsKey(tab))
                {
                    if (dicInsTaskItem_Vo[day][tab].ContainsKey(taskId))
                    {
                        // An existing entry that already has a message is updated in place through
                        // UpdateData; otherwise the new message object is attached.
                        if (dicInsTaskItem_Vo[day][tab][taskId].messageVo != null)
                        {
                            dicInsTaskItem_Vo[day][tab][taskId].messageVo.UpdateData(taskMessageVo);
                        }
                        else
                        {
                            dicInsTaskItem_Vo[day][tab][taskId].messageVo = taskMessageVo;
                        }
                    }
                    else
                    {
                        // New entries need the SevenDayHappy activity for their activity id;
                        // without that activity the task is dropped.
                        InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SevenDayHappy);
                        if (insideActVo != null)
                        {
                            InsActTaskVo insActTaskVo = new InsActTaskVo(taskId, taskMessageVo, insideActVo.actId);
                            dicInsTaskItem_Vo[day][tab].Add(insActTaskVo.taskId, insActTaskVo);
                        }
                    }
                }
                else
                {
                    InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SevenDayHappy);
                    if (insideActVo != null)
                    {
                        InsActTaskVo insActTaskVo = new InsActTaskVo(taskId, taskMessageVo, insideActVo.actId);
                        Dictionary<int, InsActTaskVo> newDictionary = new Dictionary<int, InsActTaskVo>();
                        newDictionary.Add(insActTaskVo.taskId, insActTaskVo);
                        dicInsTaskItem_Vo[day].Add(tab, newDictionary);
                    }
                }
            }
            else
            {
                InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SevenDayHappy);
                if (insideActVo != null)
                {
                    Dictionary<int, InsActTaskVo> taskDictionary = new Dictionary<int, InsActTaskVo>();
                    InsActTaskVo insActTaskVo = new InsActTaskVo(taskId, taskMessageVo, insideActVo.actId);
                    taskDictionary.Add(insActTaskVo.taskId, insActTaskVo);
                    Dictionary<int, Dictionary<int, InsActTaskVo>> insTaskListDictionary = new Dictionary<int, Dictionary<int, InsActTaskVo>>();
                    insTaskListDictionary.Add(tab, taskDictionary);
                    dicInsTaskItem_Vo.Add(day, insTaskListDictionary);
                }
            }
        }
        if (UpdateSevenDayActivityItemDelegate != null)
        {
            UpdateSevenDayActivityItemDelegate(taskMessageVo, type);
        }
    }

    /// <summary>
    /// otherData is the server day as text. A value of 0, or the day already selected, leaves
    /// everything unchanged.
    /// </summary>
    public void UpdateSevenDayOtherData(string otherData)
    {
        int serverDayId = GameUtil.IntParse(otherData);

        // 如果当前时间是0或者是当前正在显示的日期，那么不重置
        if (serverDayId == 0 || serverDayId == curSevenDayMessageVo.curDay)
        {
            return;
        }
        // 如果服务器时间大于当前总天数，那么就把总天数当做服务器时间
        if (serverDayId > dicInsTaskItem_Vo.Count)
        {
            // A day beyond the number of stored days is clamped to the highest day key: day 9 with
            // days 1–7 stored becomes 7. With an empty map it becomes 0.
            int maxDayKey = 0;
            foreach (int key in dicInsTaskItem_Vo.Keys)
            {
                if (maxDayKey < key)
                {
                    maxDayKey = key;
                }
            }
            serverDayId = maxDayKey;
        }

        this.curSevenDayDay = serverDayId;


        curSevenDayMessageVo.curDay = serverDayId;
        if (dicInsTaskItem_Vo.ContainsKey(serverDayId))
        {
            var dayTaskMessageDic = dicInsTaskItem_Vo[serverDayId];
            // The tab falls back to day × 10 + 1 and is then replaced by the first key the day's
            // map enumerates.
            curSevenDayMessageVo.curTab = serverDayId * 10 + 1;
            foreach (var tabKey in dayTaskMessageDic.Keys)
            {
                curSevenDayMessageVo.curTab = tabKey;
                break;
            }
            if (dicInsTaskItem_Vo.ContainsKey(serverDayId) &&
                dicInsTaskItem_Vo[serverDayId].ContainsKey(curSevenDayMessageVo.curTab))
            {
                curSevenDayMessageVo.curInsActTaskVoList = GetActivityTaskList(serverDayId, curSevenDayMessageVo.curTab);
            }

            // Listeners are notified only when the day has tasks, although curDay changes either
            // way.
            if (UpdateSevenDayActivityDelegate != null)
            {
                UpdateSevenDayActivityDelegate();
            }
        }
    }

    /// <summary>
    /// Returns the tab's tasks after SortUtil.Sort, or an empty list if the day or tab is missing.
    /// It also rewrites sortParam1 on the tab's dicActs entry and on the activity message to follow
    /// this order.
    /// </summary>
    public List<InsActTaskVo> GetActivityTaskList(int day, int tab)
    {
        List<InsActTaskVo> insActTaskVoList = new List<InsActTaskVo>();
        if (dicInsTaskItem_Vo.ContainsKey(day) &&
            dicInsTaskItem_Vo[day].ContainsKey(tab))
        {
            foreach (InsActTaskVo infoItem in dicInsTaskItem_Vo[day][tab].Values)
            {
                insActTaskVoList.Add(infoItem);
            }
        }
        SortUtil.Sort(insActTaskVoList);
        InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SevenDayHappy);
        if (insideActVo.messageVo != null && insideActVo.messageVo.dicActs != null)
        {
            int dicKey = 3400 + tab;
            if (insideActVo.messageVo.dicActs.ContainsKey(dicKey))
            {
                string newParam1 = GetNewParam1(insActTaskVoList, insideActVo.messageVo.dicActs[dicKey].GetParam1List());
                if (!string.IsNullOrEmpty(newParam1) && insideActVo.messageVo.dicActs.ContainsKey(dicKey))
                {
                    insideActVo.messageVo.dicActs[dicKey].sortParam1 = newParam1;
                }
            }
        }
        if (insideActVo.messageVo != null)
        {
            string newParam1 = GetNewParam1(insActTaskVoList, insideActVo.messageVo.GetParam1List());
            if (!string.IsNullOrEmpty(newParam1))
            {
                insideActVo.messageVo.sortParam1 = newParam1;
            }
        }

        return insActTaskVoList;
    }

    //	任务ID的构造：前两位活动id、第三位天数、第四位页签、后两位对应数组中的索引
    public int GetConfigIDByTaskID(int taskId)
    {
        // Task 342305 → 3423, which is the dicActs key for its tab.
        return taskId / 100;
    }

    public int GetDayIDByTaskID(int taskId)
    {
        // (342305 % 10000) / 1000 = 2305 / 1000 = 2.
        int dayId = (taskId % 10000) / 1000;
        return dayId;
    }

    public int GetTabIDByTaskID(int taskId)
    {
        // The result keeps the day digit: 2305 / 100 = 23.
        int tabId = (taskId % 10000) / 100;
        return tabId;
    }

    public int GetTaskIndexByTaskID(int taskId)
    {
        // 1-based slot: 342305 → 5.
        return taskId % 100;
    }

    // 根据进度和detail1，匹配跳过整数的param1参数
    private string GetNewParam1(List<InsActTaskVo> actTaskVoList, List<int> param1List)
    {
        // Reorders param1 to follow the task list: the i-th output is param1List[slot − 1] for the
        // i-th task. Tasks with slots 3, 1, 2 and param1 [10, 20, 30] give "30;10;20". The counts
        // must match; otherwise the result is empty and callers keep the old sortParam1.
        string newParam = string.Empty;

        if (actTaskVoList.Count == param1List.Count)
        {
            for (int i = 0; i < actTaskVoList.Count; i++)
            {
                int actOrder = GetTaskIndexByTaskID(actTaskVoList[i].taskId);
                // A slot outside 1..count adds nothing for that task.
                if (param1List.Count >= actOrder && actOrder >= 1)
                {
                    if (i == actTaskVoList.Count - 1)
                    {
                        newParam = newParam + param1List[actOrder - 1];
                    }
                    else
                    {
                        newParam = newParam + param1List[actOrder - 1] + ";";
                    }
                }
            }
        }

        return newParam;
    }

    public Act_insideMessageVo GetInsideConfigVoID(int day, int tab)
    {
        // When the activity or the entry is missing, a new empty object is returned instead of
        // null.
        Act_insideMessageVo act_InsideMessageVo = new Act_insideMessageVo();

        InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SevenDayHappy);
        if (insideActVo != null && insideActVo.messageVo != null)
        {
            int key = tab;
            int type = insideActVo.messageVo.actType;
            // The key is actType × 100 + tab.
            int insideTabKey = type * 100 + key;
            if (insideActVo.messageVo.dicActs.ContainsKey(insideTabKey))
            {
                act_InsideMessageVo.UpdateData(insideActVo.messageVo.dicActs[insideTabKey]);
            }
        }

        return act_InsideMessageVo;
    }

    public void UpdateConfig(InsActivityInfoMessageVo message)
    {
        if (message != null)
        {
            for (int i = 0; i < message.acts.Count; i++)
            {
                // Config ids carry the day and tab in their last two digits: id 3423 gives day 2
                // and tab 23. Every task in that tab gets this config, and the selection moves
                // there, so it ends on the last matching config.
                int day = message.acts[i].id % 100 / 10;
                int tab = message.acts[i].id % 100;
                if (dicInsTaskItem_Vo.ContainsKey(day) && dicInsTaskItem_Vo[day].ContainsKey(tab))
                {
                    var list = dicInsTaskItem_Vo[day][tab];
                    foreach (var item in list.Values)
                    {
                        item.insideConfigVo = message.acts[i];
                    }

                    curSevenDayMessageVo.UpdateInfo(day, tab);
                }
            }
            if (UpdateSevenDayActivityConfigDelegate != null)
            {
                // The listener receives the day and tab that SevenDayActivityMediator currently
                // shows, not the ones just configured.
                int curDayId = MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().curDayId;
                int curTabId = MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().curTabId;
                UpdateSevenDayActivityConfigDelegate(curDayId, curTabId);
            }
        }
    }
}
