/*
 * Caches army-flag activity task progress, grouped by a tab number that is decoded from each task
 * id's digits. Server updates arrive one task at a time or as a list. Each update is merged into
 * an existing InsActTaskVo, or stored as a new one when the ArmyFlag activity exists, and then
 * UpdateArmyFlagActivityItemDelegate is told about it. The tab queries return sorted task lists.
 * They also rewrite the activity's sortParam1 strings so that the param1 values follow the sorted
 * task order. Reset empties the cache and drops both delegates, so listeners must subscribe again
 * afterwards.
 */
using System;
using System.Collections.Generic;

public class ArmyFlagActivityData: BaseData
{
    /// <summary>
    /// Raised at the end of every single-task update, including updates for tab 0 and updates that
    /// were dropped because the activity was missing.
    /// </summary>
    public Action<TaskMessageVo, ActivityType> UpdateArmyFlagActivityItemDelegate;
    public Action<int> UpdateArmyFlagActivityConfigDelegate;

    //顺序 key 为 tabid ，value 为字典   对应 taskid | taskMessageValue
    public Dictionary<int, Dictionary<int, InsActTaskVo>> dicInsTaskItem_Vo = new Dictionary<int, Dictionary<int, InsActTaskVo>>();

    /// <summary>
    /// Holds the tab currently on screen; single-task updates refresh it only when the changed task
    /// belongs to that tab.
    /// </summary>
    public CurSelectArmyFlagMessageVo curArmyFlagMessageVo = new CurSelectArmyFlagMessageVo();

    public static ArmyFlagActivityData Ins
    {
        get
        {
            // Shared instance kept by DataManager, so every caller sees the same cache.
            return DataManager.Ins.GetBaseData<ArmyFlagActivityData>();
        }
    }

    public override void Reset()
    {
        dicInsTaskItem_Vo.Clear();
        curArmyFlagMessageVo = new CurSelectArmyFlagMessageVo();

        UpdateArmyFlagActivityItemDelegate = null;
        UpdateArmyFlagActivityConfigDelegate = null;
    }

    public void UpdateArmyFlagActivity(List<TaskMessageVo> taskMessageVoList, ActivityType type)
    {
        // Forwards the items in order, so the item delegate fires once per task.
        foreach (var item in taskMessageVoList)
        {
            UpdateArmyFlagActivity(item, type);
        }
    }

    //数据解析函数
    public void UpdateArmyFlagActivity(TaskMessageVo taskMessageVo, ActivityType type) 
    {
        if (taskMessageVo == null)
        {
            return;
        }
        int taskId = taskMessageVo.taskId;
        // A tab of 0 means the task is not stored at all, but listeners are still notified below.
        int tabId = GetTabIDByTaskID(taskMessageVo.taskId);
        if (tabId != 0)
        {
            if (dicInsTaskItem_Vo.ContainsKey(tabId))
            {
                // A known task is merged in place, so references already held by the UI stay
                // valid.
                if (dicInsTaskItem_Vo[tabId].ContainsKey(taskId))
                {
                    if (dicInsTaskItem_Vo[tabId][taskId].messageVo != null)
                    {
                        dicInsTaskItem_Vo[tabId][taskId].messageVo.UpdateData(taskMessageVo);
                    }
                    else
                    {
                        dicInsTaskItem_Vo[tabId][taskId].messageVo = taskMessageVo;
                    }
                    if (curArmyFlagMessageVo != null)
                    {
                        // This is the same value as tabId; the selected tab's view is rebuilt only
                        // when the update falls inside it.
                        int curTabId = GetTabIDByTaskID(taskMessageVo.taskId);
                        if (curArmyFlagMessageVo.curTab == curTabId)
                        {
                            curArmyFlagMessageVo.UpdateInfo(curTabId);
                        }
                    }
                }
                else
                {
                    // The first sighting of a task needs the live activity's actId; without the
                    // activity the task is silently not stored.
                    InsideActVo actVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
                    if (actVo != null)
                    {
                        InsActTaskVo messageVo = new InsActTaskVo(taskId, taskMessageVo, actVo.actId);
                        dicInsTaskItem_Vo[tabId].Add(messageVo.taskId, messageVo);
                    }
                }

            }
            else
            {
                // The first task of an unseen tab creates that tab's inner dictionary.
                InsideActVo actVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
                if (actVo != null)
                {
                    InsActTaskVo messageVo = new InsActTaskVo(taskId, taskMessageVo, actVo.actId);
                    Dictionary<int, InsActTaskVo> nextDic = new Dictionary<int, InsActTaskVo>();
                    nextDic.Add(messageVo.taskId, messageVo);
                    dicInsTaskItem_Vo.Add(tabId, nextDic);
                }
            }            
        }
        if (UpdateArmyFlagActivityItemDelegate != null)
        {
            UpdateArmyFlagActivityItemDelegate(taskMessageVo, type);
        }
    }

    //获取某个标签的任务列表
    public List<InsActTaskVo> GetActivityTaskList(int tab) 
    {
        // The tab's B task is left out. For tab 2 that is (3500+2)*100+99 = 350299.
        List<InsActTaskVo> nextList = new List<InsActTaskVo>();
        if (dicInsTaskItem_Vo.ContainsKey(tab))
        {
            foreach (var item in dicInsTaskItem_Vo[tab].Values)
            {
                //不显示任务Id为该标签中的任务Bid
                int bTaskId = (3500 + tab) * 100 + 99;
                if (item.taskId == bTaskId) 
                { 
                    continue;
                }
                nextList.Add(item);
            }
        }
        // Sorting happens before param1 is rebuilt, because the rebuilt string follows this order.
        SortUtil.Sort(nextList);

        InsideActVo actVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
        if (actVo == null) return nextList;
        if (actVo.messageVo != null && actVo.messageVo.dicActs != null)
        {
            // The per-tab activity entry is keyed as 3500 plus the tab.
            int curActTab = 3500 + tab;
            if (actVo.messageVo.dicActs.ContainsKey(curActTab))
            {
                // An empty result (count mismatch) leaves the existing sortParam1 untouched.
                string curParam1 = GetNewParam1(nextList, actVo.messageVo.dicActs[curActTab].GetParam1List());
                if (!string.IsNullOrEmpty(curParam1) && actVo.messageVo.dicActs.ContainsKey(curActTab))
                {
                    actVo.messageVo.dicActs[curActTab].sortParam1 = curParam1;
                }
            }
        }
        if (actVo.messageVo != null)
        {
            // The top-level param1 is reordered with the same filtered list, so it only changes
            // when its count equals this tab's visible task count.
            string param1 = GetNewParam1(nextList, actVo.messageVo.GetParam1List());
            if (!string.IsNullOrEmpty(param1))
            {
                actVo.messageVo.sortParam1 = param1;
            }
        }
        return nextList;
    }

    //获取某个标签的任务列表 包含小B页签
    public List<InsActTaskVo> GetActivityAllTaskList(int tab)
    {
        // Same as GetActivityTaskList, but the index-99 task is kept, so the param1 lists must
        // count it too.
        List<InsActTaskVo> nextList = new List<InsActTaskVo>();
        if (dicInsTaskItem_Vo.ContainsKey(tab))
        {
            foreach (var item in dicInsTaskItem_Vo[tab].Values)
            {
                nextList.Add(item);
            }
        }
        SortUtil.Sort(nextList);
        InsideActVo actVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
        if (actVo == null) return nextList;
        if (actVo.messageVo != null && actVo.messageVo.dicActs != null)
        {
            int curActTab = 3500 + tab;
            if (actVo.messageVo.dicActs.ContainsKey(curActTab))
            {
                string curParam1 = GetNewParam1(nextList, actVo.messageVo.dicActs[curActTab].GetParam1List());
                if (!string.IsNullOrEmpty(curParam1) && actVo.messageVo.dicActs.ContainsKey(curActTab))
                {
                    actVo.messageVo.dicActs[curActTab].sortParam1 = curParam1;
                }
            }
        }
        if (actVo.messageVo != null)
        {
            string param1 = GetNewParam1(nextList, actVo.messageVo.GetParam1List());
            if (!string.IsNullOrEmpty(param1))
            {
                actVo.messageVo.sortParam1 = param1;
            }
        }
        return nextList;
    }

    //按排序后的任务顺序重新拼接 param1
    private string GetNewParam1(List<InsActTaskVo> actTaskVoList, List<int> param1List)
    {
        // Maps each sorted task to its param1 entry by the task's index. Example: tasks with
        // indices 2 and 1, and param1List [10, 20], give "20;10".
        string newParam1 = string.Empty;
        // When the counts differ, an empty string comes back and callers keep the old order.
        if (actTaskVoList.Count == param1List.Count)
        {
            for (int i = 0; i < actTaskVoList.Count; i++)
            {
                int taskIndex = GetTaskIndexByTaskID(actTaskVoList[i].taskId);
                // Indices outside 1..Count, such as 99 against a short list, contribute nothing.
                if (param1List.Count >= taskIndex && taskIndex >= 1)
                {
                    if (i == actTaskVoList.Count - 1)
                    {
                        newParam1 += param1List[taskIndex - 1];
                    }
                    else
                    {
                        newParam1 = newParam1 + param1List[taskIndex - 1] + ";";
                    }
                }
            }
        }
        return newParam1;
    }

    //查找对应的商店前端配置ID值
    public int GetConfigIDByTaskID(int taskId) 
    {
        // Drops the last two digits: 350203 gives 3502.
        return taskId / 100;
    }

    //查找前端对应的task索引 1 为A 2 为 B
    public int GetTaskIndexByTaskID(int taskId) 
    {
        // Keeps the last two digits: 350203 gives index 3.
        return taskId % 100;
    }

    //查找前端对应的标签值 
    public int GetTabIDByTaskID(int taskId) 
    {
        // Keeps the third and fourth digits from the right: 350203 % 10000 = 203, and 203 / 100 =
        // 2.
        return (taskId % 10000) / 100;
    }

    //活动配置配置表数据
    public Act_insideMessageVo GetInsideConfigVoID(int tab) 
    {
        // A new object is always returned; it stays at its defaults when the activity or the key
        // is missing.
        Act_insideMessageVo insMessageVo = new Act_insideMessageVo();
        InsideActVo actVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
        if (actVo != null && actVo.messageVo != null)
        {
            int tabId = tab;
            int actType = actVo.messageVo.actType;
            // The key is built from the activity's own actType, not from the fixed 3500 used by
            // the list methods.
            int keyId = actType * 100 + tabId;
            if (actVo.messageVo.dicActs.ContainsKey(keyId))
            {
                insMessageVo.UpdateData(actVo.messageVo.dicActs[keyId]);
            }
        }
        return insMessageVo;
    }

    //解析 otherData
    public void UpdateArmyFlagOtherData(string otherData)
    {
        if (curArmyFlagMessageVo == null)
        {
            curArmyFlagMessageVo = new CurSelectArmyFlagMessageVo();
        }

        // Tab 1 is the fallback when no tab has been cached yet.
        curArmyFlagMessageVo.curTab = 1;
        
        // Otherwise the first key the dictionary enumerates is taken.
        foreach (var item in dicInsTaskItem_Vo.Keys) 
        {
            curArmyFlagMessageVo.curTab = item;
            break;
        }

        curArmyFlagMessageVo.UpdateInfo(curArmyFlagMessageVo.curTab);    
    }


    //按照标签id或者任务id获取InsActTaskVo
    public InsActTaskVo GetInsActTaskVo(int tabId,int taskVoId )
    {
        // Returns null unless both the tab and the task id are present.
        if (dicInsTaskItem_Vo.ContainsKey(tabId) && dicInsTaskItem_Vo[tabId].ContainsKey(taskVoId))
        {
            return dicInsTaskItem_Vo[tabId][taskVoId];
        }
        return null;
    }
}
