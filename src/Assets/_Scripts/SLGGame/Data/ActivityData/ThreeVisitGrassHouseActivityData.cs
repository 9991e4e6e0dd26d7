/*
 * Holds the client-side state of the three-visit grass house activity and relays events between
 * the network layer and whichever panel subscribes. Outgoing requests are built as send-vo objects
 * and pushed through NetManager. Incoming task messages are merged into dicInsTaskItem_Vo by task
 * id, after which the item delegate fires so a subscribed view can redraw it. The parameterless
 * update and the welfare-count method only forward to their delegates, and Reset drops every
 * subscriber and all cached tasks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;

public class ThreeVisitGrassHouseActivityData : BaseData
{
    /// <summary>
    /// Looked up through DataManager on each access rather than kept in a static field.
    /// </summary>
    public static ThreeVisitGrassHouseActivityData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<ThreeVisitGrassHouseActivityData>();
        }
    }

    //主界面更新
    public Action UpdateThreeVisitActivityDelegate;
    //UI更新
    public Action<TaskMessageVo, ActivityType> UpdateThreeVisitActivityItemDelegate;
    public Action<string> UpdateThreeVisitAskWelfareNumDelegate;

    /// <summary>
    /// Task id to wrapped task; an entry is created from the first message for its id and updated
    /// in place by later messages.
    /// </summary>
    public Dictionary<int, InsActTaskVo> dicInsTaskItem_Vo = new Dictionary<int, InsActTaskVo>();

    public override void Reset()
    {
        // Subscribers attach with +=, so clearing the delegates here is what detaches them;
        // without it, a subscriber that attaches again would be called once per attachment.
        UpdateThreeVisitActivityDelegate = null;
        UpdateThreeVisitActivityItemDelegate = null;
        UpdateThreeVisitAskWelfareNumDelegate = null;

        dicInsTaskItem_Vo.Clear();
    }

    //触发消息
    public void SendSgmlXFReq(int activityid)
    {
        SgmlXFReqSendVo vo = new SgmlXFReqSendVo();
        vo.activityid = activityid;
        NetManager.Ins.SendSocket(vo);
    }

    public void SendSgmlQFReq(int activityid, int taskid)
    {
        SgmlQFReqSendVo vo = new SgmlQFReqSendVo();
        vo.activityid = activityid;
        vo.taskid = taskid;
        NetManager.Ins.SendSocket(vo);
    }

    public void SendSgmlBuyQJReq(int activityid)
    {
        SgmlBuyQJReqSendVo vo = new SgmlBuyQJReqSendVo();
        vo.activityid = activityid;
        NetManager.Ins.SendSocket(vo);
    }

    //三套主界面更新
    public void UpdateThreeVisitActivity()
    {
        if (UpdateThreeVisitActivityDelegate != null)
        {
            UpdateThreeVisitActivityDelegate();
        }
    }

    public void UpdateThreeVisitAskWelfareNum(string otherData)
    {
        if (UpdateThreeVisitAskWelfareNumDelegate != null)
        {
            UpdateThreeVisitAskWelfareNumDelegate(otherData);
        }
    }

    //三套数据的更新
    public void UpdateThreeVisitActivity(List<TaskMessageVo> taskMessageVoList, ActivityType type)
    {
        // Each message goes through the single-message overload in list order, so the item
        // delegate fires once per message.
        foreach (TaskMessageVo item in taskMessageVoList)
        {
            UpdateThreeVisitActivity(item, type);
        }
    }

    /// <summary>
    /// Returns null for a null message. Otherwise an existing entry with a messageVo merges the new
    /// data through UpdateData, an entry with a null messageVo adopts the incoming object, and a
    /// new id is wrapped with the actId of the current ThreeVisitGrassHouse activity. Then
    /// UpdateInfo runs on the entry, and the delegate receives the raw message rather than the
    /// merged entry.
    /// </summary>
    public InsActTaskVo UpdateThreeVisitActivity(TaskMessageVo taskMessageVo, ActivityType type)
    {
        if (taskMessageVo == null)
        {
            return null;
        }
        else
        {
            int insTaskId = taskMessageVo.taskId;
            if (dicInsTaskItem_Vo.ContainsKey(insTaskId))
            {
                if (dicInsTaskItem_Vo[insTaskId].messageVo != null)
                {
                    dicInsTaskItem_Vo[insTaskId].messageVo.UpdateData(taskMessageVo);
                }
                else
                {
                    dicInsTaskItem_Vo[insTaskId].messageVo = taskMessageVo;
                }
            }
            else
            {
                InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ThreeVisitGrassHouse);
                if (insideActVo != null)
                {
                    InsActTaskVo insActTaskVo = new InsActTaskVo(insTaskId, taskMessageVo, insideActVo.actId);
                    dicInsTaskItem_Vo.Add(insTaskId, insActTaskVo);
                }
            }
            dicInsTaskItem_Vo[insTaskId].UpdateInfo();
            if (UpdateThreeVisitActivityItemDelegate != null)
            {
                UpdateThreeVisitActivityItemDelegate(taskMessageVo, type);
            }
            return dicInsTaskItem_Vo[insTaskId];
        }
    }

	public List<InsActTaskVo> GetInsShopTaskList()
	{
		List<InsActTaskVo> insTaskVoList = new List<InsActTaskVo>();

		// The cache is copied into a new list, so callers can change the list without touching the
		// dictionary; the order follows dictionary enumeration.
		foreach (var item in dicInsTaskItem_Vo.Values)
		{
			insTaskVoList.Add(item);
		}

		return insTaskVoList;
	}
}
