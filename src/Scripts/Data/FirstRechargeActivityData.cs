/*
 * Holds the first-charge reward tasks keyed by task id, merges server task updates into them and
 * notifies a subscriber delegate for each change. A list update runs the single-item update for
 * each entry and then refreshes the menu's first-pay red point once. Activity-level extra data is
 * only forwarded to its own delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstRechargeActivityData : BaseData
{
    public Dictionary<int, ActTaskVo> dicFirstRechargeItem_Vo = new Dictionary<int, ActTaskVo>();

    public System.Action<TaskMessageVo, int> UpdateFirstRechargeDelegate;
    public System.Action<int, string> UpdateActivityOtherDataDelegate;

    public static FirstRechargeActivityData Ins
    {
        get { return DataManager.Ins.GetBaseData<FirstRechargeActivityData>(); }
    }

    public override void Reset()
    {
        // Reset also drops both delegates, so any view that listens must subscribe again
        // afterwards.
        dicFirstRechargeItem_Vo.Clear();
        UpdateFirstRechargeDelegate = null;
        UpdateActivityOtherDataDelegate = null;
    }

    /// <summary>
    /// 更新First充值任务——List
    /// </summary>
    /// <param name="taskMessageVoList"></param>
    public void UpdateFirstRecharge(List<TaskMessageVo> taskMessageVoList)
    {
        for (int i = 0; i < taskMessageVoList.Count; i++)
        {
            TaskMessageVo messageVo = taskMessageVoList[i];
            UpdateFirstRecharge(messageVo);
        }
        MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshFirstPayRedPointShow();
    }

    /// <summary>
    /// 更新First充值任务
    /// </summary>
    /// <param name="taskMessageVo"></param>
    public ActTaskVo UpdateFirstRecharge(TaskMessageVo taskMessageVo)
    {
        if (taskMessageVo == null)
        {
            return null;
        }
        int id = taskMessageVo.taskId;
        // An existing task keeps its ActTaskVo, and only its message is merged or set. A new id is
        // added only when a FirstChargeReward activity exists, because that activity's actId is
        // stored with the task.
        if (dicFirstRechargeItem_Vo.ContainsKey(id))
        {
            if (dicFirstRechargeItem_Vo[id].messageVo != null)
            {
                dicFirstRechargeItem_Vo[id].messageVo.UpdateData(taskMessageVo);
            }
            else
            {
                dicFirstRechargeItem_Vo[id].messageVo = taskMessageVo;
            }

        }
        else
        {
            DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FirstChargeReward);
            if (_activityVo != null)
            {
                ActTaskVo tempTaskVo = new ActTaskVo(id, taskMessageVo, _activityVo.actId);
                dicFirstRechargeItem_Vo.Add(id, tempTaskVo);
            }
        }

        // No entry here means the activity was missing, so the call returns null without calling
        // UpdateInfo or the delegate.
        if (!dicFirstRechargeItem_Vo.ContainsKey(id))
        {
            return null;
        }

        dicFirstRechargeItem_Vo[id].UpdateInfo();

        if (UpdateFirstRechargeDelegate != null)
        {
            UpdateFirstRechargeDelegate(taskMessageVo, dicFirstRechargeItem_Vo[id].activityId);
        }

        return dicFirstRechargeItem_Vo[id];
    }

    public void UpdateActivityOtherData(int activityId, string otherData)
    {
        if(UpdateActivityOtherDataDelegate!=null)
        {
            UpdateActivityOtherDataDelegate(activityId, otherData);
        }
    }
}
