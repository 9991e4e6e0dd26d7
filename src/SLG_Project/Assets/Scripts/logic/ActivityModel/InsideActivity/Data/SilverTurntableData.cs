/*
 * Keeps the silver turntable's task entries keyed by task id, the rewards shown on the wheel, and
 * the spin state that the turntable panel advances each frame. Incoming task messages are merged
 * into the dictionary, then written into the activity's own task list, then announced through the
 * update delegate so an open panel can refresh. Reset clears the entries, the delegate and the
 * spin state.
 */
using System;
using System.Collections.Generic;

public class SilverTurntableData : BaseData {
    /// <summary>
    /// Invoked after every single-task update with the raw message and the activity type; Reset
    /// sets it to null, so subscribers have to attach again after a reset.
    /// </summary>
    public Action<TaskMessageVo,ActivityType> UpdateSilverTurntableItemDelegate;
    /// <summary>
    /// 当前用户的任务数据
    /// </summary>
    public Dictionary<int, InsActTaskVo> dicInsTaskItem_Vo = new Dictionary<int, InsActTaskVo>();
    /// <summary>
    /// 当前转盘上的奖励
    /// </summary>
    public List<ShowItemMessageVo> curRewardItems = null;

    public static SilverTurntableData Ins {
        get {
            return DataManager.Ins.GetBaseData<SilverTurntableData>();
        }
    }

    /// <summary>
    /// 转盘开始时候对应Item的下标
    /// </summary>
    public int cur_index = 0;
    /// <summary>
    /// 转盘是否开始转动
    /// </summary>
    public bool isStartTurnTable = false;
    /// <summary>
    /// 上次转盘转动的时间
    /// </summary>
    public float lastItemStartTime = 0;
    /// <summary>
    /// 转动的时间
    /// </summary>
    public float INTERVAL_TIME = 2f;
    /// <summary>
    /// 当中间 Target 第一次到达的时候
    /// </summary>
    public bool isFirstGetTarget = false;

    public override void Reset() {
        UpdateSilverTurntableItemDelegate = null;
        dicInsTaskItem_Vo.Clear();
        cur_index = 0;
        isStartTurnTable = false;
        lastItemStartTime = 0;
        INTERVAL_TIME = 2f;
        isFirstGetTarget = false;
    }

    public void UpdateSilverTurntableActivity(List<TaskMessageVo> taskMessageVoList,ActivityType type) {
        //a copy: the list can be the activity's own task list (InsideActivityData.UpdateActivityTasks), which each update writes into
        foreach (TaskMessageVo vo in taskMessageVoList.ToArray()) {
            UpdateSilverTurntableActivity(vo, type);
        }
    }

    /// <summary>
    /// Merges one task message. An existing entry is updated in place, or is given the message if
    /// it had none. A new task id gets an entry only when an activity of this type exists. Returns
    /// the stored entry, or null for a null message.
    /// </summary>
    public InsActTaskVo UpdateSilverTurntableActivity(TaskMessageVo taskMessageVo, ActivityType type) {
        if (taskMessageVo == null) {
            return null;
        }

        int taskId = taskMessageVo.taskId;

        if (dicInsTaskItem_Vo.ContainsKey(taskId)) {
            if (dicInsTaskItem_Vo[taskId].messageVo != null) {
                dicInsTaskItem_Vo[taskId].messageVo.UpdateData(taskMessageVo);
            } else {
                dicInsTaskItem_Vo[taskId].messageVo = taskMessageVo;
            }
        } else {
            InsideActVo actVo = InsideActivityData.Ins.GetActivityByActType(type);
            if (actVo != null) {
                InsActTaskVo insTaskVo = new InsActTaskVo(taskId, taskMessageVo, actVo.actId);
                dicInsTaskItem_Vo.Add(taskId, insTaskVo);
            }
        }
        dicInsTaskItem_Vo[taskId].UpdateInfo();

        // 更新内部的任务数据
        InsideActVo actVo1 = InsideActivityData.Ins.GetActivityByActType(type);
        if (actVo1 != null) {
            // The final false argument is passed through unchanged to InsideActivityData's own
            // task update; this call runs whether or not the entry above was new.
            InsideActivityData.Ins.UpdateActivityTask(taskMessageVo, actVo1.actId, false);
        }

        //----------给界面传更新事件--------
        if (this.UpdateSilverTurntableItemDelegate != null) {
            UpdateSilverTurntableItemDelegate(taskMessageVo,type);
        }
        //-------------------------------

        return dicInsTaskItem_Vo[taskId];
    }

}
