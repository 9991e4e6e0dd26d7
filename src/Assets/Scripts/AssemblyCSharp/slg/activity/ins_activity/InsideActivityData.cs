/*
 * Keeps the client's table of inside activities keyed by activity id and forwards task and
 * extra-data updates to the per-activity data class that matches each activity's numeric type.
 * Server messages enter through AddActivity, UpdateActivity and UpdateActivityConfig. These merge
 * into the stored InsideActVo and recompute its current inside config. Task lists enter through
 * UpdateActivityTasks and UpdateActivityTask, which merge into the entry's task list and then pass
 * the changed tasks to UpdateDelegate for forwarding. Adds, bulk updates and removals that get
 * past their guards raise updateMenuActivityDelegate with the activity's type.
 */
using System;
using System.Collections.Generic;

public class InsideActivityData : BaseData
{
    /// <summary>
    /// Raised with the activity type after an add, a bulk update or a removal; Reset clears every
    /// subscriber.
    /// </summary>
    public System.Action<ActivityType> updateMenuActivityDelegate;

    /// <summary>
    /// UpdateActivity stores each new entry under the id of the message it was built from.
    /// </summary>
    private Dictionary<int, InsideActVo> dicActivityInfo_Vo = new Dictionary<int, InsideActVo>();

    public static InsideActivityData Ins
    {
        get { return DataManager.Ins.GetBaseData<InsideActivityData>(); }
    }

    /// <summary>
    /// Because the delegate is cleared along with the table, any listener must subscribe again
    /// after a reset.
    /// </summary>
    public override void Reset()
    {
        updateMenuActivityDelegate = null;
        dicActivityInfo_Vo.Clear();
    }

    /// <summary>
    /// Refreshes only activities already in the table: an unknown id is ignored rather than added,
    /// and no task request or menu notification is made. The stored message is merged first so that
    /// the inside-config lookup sees the merged data.
    /// </summary>
    public void UpdateActivityConfig(InsActivityInfoMessageVo messageVo)
    {
        if (dicActivityInfo_Vo.ContainsKey(messageVo.id))
        {
            dicActivityInfo_Vo[messageVo.id].messageVo.UpdateData(messageVo);
            dicActivityInfo_Vo[messageVo.id].messageVo.GetCurActInsideMessageVo(messageVo);
        }
    }

    /// <summary>
    /// Passes isInit false, so UpdateActivity also sends the task request for this activity; a null
    /// message is dropped with no notification.
    /// </summary>
    public void AddActivity(InsActivityInfoMessageVo messageVo)
    {
        if (messageVo != null)
        {
            UpdateActivity(messageVo, false);
            if (updateMenuActivityDelegate != null)
            {
                updateMenuActivityDelegate((ActivityType)messageVo.actType);
            }
        }
    }

    /// <summary>
    /// Each guard returns without raising updateMenuActivityDelegate, so the menu hears only about
    /// removals that found a stored entry with a message.
    /// </summary>
    public void RemoveActivity(int activityId)
    {
        if (!dicActivityInfo_Vo.ContainsKey(activityId))
        {
            return;
        }
        InsideActVo actVo = dicActivityInfo_Vo[activityId];
        if (actVo == null)
        {
            return;
        }
        InsActivityInfoMessageVo messageVo = actVo.messageVo;
        if (messageVo == null)
        {
            return;
        }
        // Removal uses the stored message's id and clears the same id from ActivityData, so the
        // two tables stay in step.
        if (dicActivityInfo_Vo.ContainsKey(messageVo.id))
        {
            dicActivityInfo_Vo.Remove(messageVo.id);
            ActivityData.Ins.remove(messageVo.id);
        }
        // Closes any open panel of the removed type; the three-visit and peach-sworn cases both
        // also close the shared ThreeVisitOtherRewardMediator, and other types close nothing.
        switch ((ActivityType)messageVo.actType)
        {
            case ActivityType.ThreeVisitGrassHouse:
                if (MediatorManager.Ins.GetBaseMediator<ThreeVisitGrassHouseMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<ThreeVisitGrassHouseMediator>().Close(null);
                }
                if (MediatorManager.Ins.GetBaseMediator<ThreeVisitOtherRewardMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<ThreeVisitOtherRewardMediator>().Close(null);
                }
                break;
            case ActivityType.PeachSworn:
                if (MediatorManager.Ins.GetBaseMediator<PeachSwornActivityMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<PeachSwornActivityMediator>().Close(null);
                }
                if (MediatorManager.Ins.GetBaseMediator<ThreeVisitOtherRewardMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<ThreeVisitOtherRewardMediator>().Close(null);
                }
                break;
            case ActivityType.SliverTreasury:
                if (MediatorManager.Ins.GetBaseMediator<SilverTurntableMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<SilverTurntableMediator>().Close(null);
                }
                break;
            case ActivityType.HardWorkingWarBook:
                if (MediatorManager.Ins.GetBaseMediator<WarBookActivityMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<WarBookActivityMediator>().Close(null);
                }
                break;
            case ActivityType.GemShopTroops:
                if (MediatorManager.Ins.GetBaseMediator<ShopActivityMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<ShopActivityMediator>().Close(null);
                }
                break;
            case ActivityType.SevenDayHappy:
                if (MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().IsOpen)
                {
                    MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().Close(null);
                }
                break;
            default:
                break;
        }
        // Raised after the entry is gone, so a listener reading the table no longer finds this
        // activity.
        if (updateMenuActivityDelegate != null)
        {
            updateMenuActivityDelegate((ActivityType)messageVo.actType);
        }
    }

    /// <summary>
    /// Bulk load path: isInit true skips the per-activity task request, and the menu delegate fires
    /// once per message, so two messages of one type notify that type twice.
    /// </summary>
    public void UpdateActivity(List<InsActivityInfoMessageVo> activityInfoList)
    {
        foreach (InsActivityInfoMessageVo messageVo in activityInfoList)
        {
            UpdateActivity(messageVo, true);
            if (updateMenuActivityDelegate != null)
            {
                updateMenuActivityDelegate((ActivityType)messageVo.actType);
            }
        }
    }

    /// <summary>
    /// Merges one message and returns the stored entry, or null for a null message. An existing
    /// entry keeps its own message object and has UpdateData applied to it; if that object is null,
    /// the incoming message is stored instead. A new id gets a fresh InsideActVo. The inside config
    /// is recomputed last, from the stored message, so it reflects the merged state.
    /// </summary>
    public InsideActVo UpdateActivity(InsActivityInfoMessageVo activityMessageVo, bool isInit)
    {
        if (activityMessageVo == null)
        {
            return null;
        }
        int actId = activityMessageVo.id;
        if (dicActivityInfo_Vo.ContainsKey(actId))
        {
            if (dicActivityInfo_Vo[actId].messageVo != null)
            {
                dicActivityInfo_Vo[actId].messageVo.UpdateData(activityMessageVo);
            }
            else
            {
                dicActivityInfo_Vo[actId].messageVo = activityMessageVo;
            }
        }
        else
        {
            InsideActVo vo = new InsideActVo(actId, activityMessageVo);
            dicActivityInfo_Vo.Add(actId, vo);
        }
        // Only live additions (isInit false) send the task request; the bulk path passes true and
        // sends none.
        if (!isInit)
        {
            ActivityData.Ins.SendGetActivityTasksReq(actId);
        }
        dicActivityInfo_Vo[actId].messageVo.GetCurActInsideMessageVo(activityMessageVo);
        return dicActivityInfo_Vo[actId];
    }

    /// <summary>
    /// Recomputes the current inside config of every stored activity from its own message,
    /// iterating a copy from GetActivityList; null entries or messages are skipped.
    /// </summary>
    public void UpdateActivity()
    {
        List<InsideActVo> list = GetActivityList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].messageVo != null)
            {
                list[i].messageVo.GetCurActInsideMessageVo(list[i].messageVo);
            }
        }
    }

    /// <summary>
    /// Unknown ids and null or empty lists return before anything is stored or forwarded.
    /// </summary>
    public void UpdateActivityTasks(int activityId, List<TaskMessageVo> tasks, bool isSend)
    {
        if (!dicActivityInfo_Vo.ContainsKey(activityId) || tasks == null || tasks.Count <= 0)
        {
            return;
        }
        InsideActVo actVo = dicActivityInfo_Vo[activityId];
        // With isSend true the list replaces the stored tasks wholesale. Types 34 and 35 are also
        // pushed to the seven-day and army-flag data here, and UpdateDelegate below pushes them
        // again.
        if (isSend)
        {
            actVo.tasks = tasks;
            if (actVo.messageVo != null)
            {
                if (actVo.messageVo.actType == 34)
                {
                    SevenDayActivityData.Ins.UpdateSevenDayActivity(tasks, ActivityType.SevenDayHappy);
                }
                else if (actVo.messageVo.actType == 35)
                {
                    ArmyFlagActivityData.Ins.UpdateArmyFlagActivity(tasks, ActivityType.ArmyFlag);
                }
            }
        }
        else if (actVo.messageVo.actType != 34 && actVo.messageVo.actType != 35)
        {
            // Types other than 34 and 35 merge by taskId: an id already present overwrites every
            // matching entry in place, and a new id is appended. For example, stored ids [1,2]
            // with incoming [2,4] become [1,2',4]. Types 34 and 35 keep their stored list on this
            // path and are only forwarded.
            for (int i = 0; i < tasks.Count; i++)
            {
                bool isHad = actVo.IsHadTaskIndex(tasks[i].taskId);
                if (isHad)
                {
                    for (int j = 0; j < actVo.tasks.Count; j++)
                    {
                        if (actVo.tasks[j].taskId == tasks[i].taskId)
                        {
                            actVo.tasks[j] = tasks[i];
                        }
                    }
                }
                else
                {
                    if (actVo.tasks == null)
                    {
                        actVo.tasks = new List<TaskMessageVo>();
                    }
                    actVo.tasks.Add(tasks[i]);
                }
            }
        }
        UpdateDelegate(activityId, tasks);
    }

    /// <summary>
    /// Single-task form of the same merge. The task is wrapped in a one-element list so that
    /// handlers receive the same shape as bulk updates; isDelegate false stores the task without
    /// forwarding it.
    /// </summary>
    public void UpdateActivityTask(TaskMessageVo taskMessageVo, int activityId, bool isDelegate = true)
    {
        if (!dicActivityInfo_Vo.ContainsKey(activityId) || dicActivityInfo_Vo[activityId].messageVo == null || taskMessageVo == null)
        {
            return;
        }
        InsideActVo actVo = dicActivityInfo_Vo[activityId];
        bool isHad = actVo.IsHadTaskIndex(taskMessageVo.taskId);
        if (isHad)
        {
            for (int i = 0; i < actVo.tasks.Count; i++)
            {
                if (actVo.tasks[i].taskId == taskMessageVo.taskId)
                {
                    actVo.tasks[i] = taskMessageVo;
                }
            }
        }
        else
        {
            if (actVo.tasks == null)
            {
                actVo.tasks = new List<TaskMessageVo>();
            }
            actVo.tasks.Add(taskMessageVo);
        }
        List<TaskMessageVo> list = new List<TaskMessageVo>();
        list.Add(taskMessageVo);
        if (isDelegate)
        {
            UpdateDelegate(activityId, list);
        }
    }

    /// <summary>
    /// Routes tasks by the activity's numeric type: 12 shop, 11 war book, 6 three-visit, 7
    /// peach-sworn, 34 seven-day, 9 silver turntable, 35 army flag. Any other type is stored but
    /// not forwarded. Types 34, 9 and 35 also refresh their red point on the menu's upper view.
    /// </summary>
    private void UpdateDelegate(int activityID, List<TaskMessageVo> tasks)
    {
        if (!dicActivityInfo_Vo.ContainsKey(activityID) || dicActivityInfo_Vo[activityID].messageVo == null)
        {
            return;
        }
        int actType = dicActivityInfo_Vo[activityID].messageVo.actType;
        if (actType == 12)
        {
            ShopActivityData.Ins.UpdateShopActivity(tasks, ActivityType.GemShopTroops);
        }
        else if (actType == 11)
        {
            WarBookActivityData.Ins.UpdateShopActivity(tasks, ActivityType.HardWorkingWarBook);
        }
        else if (actType == 6)
        {
            ThreeVisitGrassHouseActivityData.Ins.UpdateThreeVisitActivity(tasks, ActivityType.ThreeVisitGrassHouse);
        }
        else if (actType == 7)
        {
            PeachSwornActivityData.Ins.UpdatePeachSwornActivity(tasks, ActivityType.PeachSworn);
        }
        else if (actType == 34)
        {
            SevenDayActivityData.Ins.UpdateSevenDayActivity(tasks, ActivityType.SevenDayHappy);
            MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshSevenDayRedPointShow();
        }
        else if (actType == 9)
        {
            SilverTurntableData.Ins.UpdateSilverTurntableActivity(tasks, ActivityType.SliverTreasury);
            MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshSilverTurntableRedPointShow();
        }
        else if (actType == 35)
        {
            ArmyFlagActivityData.Ins.UpdateArmyFlagActivity(tasks, ActivityType.ArmyFlag);
            MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshArmyFlagRedPointShow();
        }
    }

    /// <summary>
    /// The string is stored on the entry before the message check, so it is kept even when no
    /// handler applies. Only types 6, 34 and 35 forward it; a missing id is logged by GetActivity
    /// and ignored.
    /// </summary>
    public void UpdateOtherData(int activityID, string otherData)
    {
        InsideActVo actVo = GetActivity(activityID);
        if (actVo == null)
        {
            return;
        }
        actVo.otherData = otherData;
        if (!dicActivityInfo_Vo.ContainsKey(activityID) || dicActivityInfo_Vo[activityID].messageVo == null)
        {
            return;
        }
        int actType = dicActivityInfo_Vo[activityID].messageVo.actType;
        if (actType == 6)
        {
            ThreeVisitGrassHouseActivityData.Ins.UpdateThreeVisitAskWelfareNum(otherData);
        }
        else if (actType == 34)
        {
            SevenDayActivityData.Ins.UpdateSevenDayOtherData(otherData);
        }
        else if (actType == 35)
        {
            ArmyFlagActivityData.Ins.UpdateArmyFlagOtherData(otherData);
        }
    }

    /// <summary>
    /// Returns a new list each call, so callers can hold or change it without touching the table.
    /// </summary>
    public List<InsideActVo> GetActivityList()
    {
        List<InsideActVo> list = new List<InsideActVo>();
        foreach (InsideActVo vo in dicActivityInfo_Vo.Values)
        {
            list.Add(vo);
        }
        return list;
    }

    /// <summary>
    /// Missing ids are logged and yield null, so callers must check the result.
    /// </summary>
    public InsideActVo GetActivity(int activityID)
    {
        if (dicActivityInfo_Vo.ContainsKey(activityID))
        {
            return dicActivityInfo_Vo[activityID];
        }
        LogUtil.Log_sl("GetAct Error : " + activityID);
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first entry whose message has the given type, or null; if
    /// several activities share a type, the one found depends on dictionary enumeration order.
    /// </summary>
    public InsideActVo GetActivityByActType(ActivityType actType)
    {
        InsideActVo result = null;
        foreach (InsideActVo vo in dicActivityInfo_Vo.Values)
        {
            if (vo.messageVo.actType == (int)actType)
            {
                result = vo;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// limit must split on '|' into exactly three parts: the first selects the limit type and the
    /// third fills %s1. limit_det holds ';'-separated 'type|describeId' pairs, and the first
    /// matching pair whose config exists supplies the text. For example, limit '2|5|10' with
    /// limit_det '1|300;2|301' picks config 301 and puts '10' in place of %s1. Any missing piece or
    /// no match yields an empty string.
    /// </summary>
    public string GetDesString(int activityID)
    {
        string des = string.Empty;
        InsideActVo actVo = GetActivity(activityID);
        if (actVo == null || actVo.messageVo == null || actVo.messageVo.curActInsideMessageVo == null)
        {
            return des;
        }
        Act_insideMessageVo insideVo = actVo.messageVo.curActInsideMessageVo;
        if (insideVo == null || string.IsNullOrEmpty(insideVo.limit))
        {
            return des;
        }
        string[] limits = insideVo.limit.Split('|');
        if (limits.Length != 3)
        {
            return des;
        }
        int limitType = GameUtil.IntParse(limits[0]);
        string[] details = insideVo.limit_det.Split(';');
        for (int i = 0; i < details.Length; i++)
        {
            // Pairs without exactly two parts are skipped rather than ending the lookup.
            string[] pair = details[i].Split('|');
            if (pair.Length == 2)
            {
                int type = GameUtil.IntParse(pair[0]);
                if (type == limitType)
                {
                    int describeId = GameUtil.IntParse(pair[1]);
                    ActivityDescribeConfigVo describeVo = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(describeId);
                    if (describeVo != null)
                    {
                        des = describeVo.act_des.Replace("%s1", limits[2]);
                        return des;
                    }
                }
            }
        }
        return des;
    }
}
