/*
 * Holds a shared registry of activity objects keyed by activity type, and sends award-claim,
 * code-redemption and task-list requests over the socket. The dictionary is static, so every
 * instance sees the same entries until Reset clears them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityData:BaseData
{
	private static Dictionary<int,BaseActVo> activityClass = new Dictionary<int, BaseActVo>();
	
	public ActivityData(){}
	public static ActivityData Ins
	{
		get { return DataManager.Ins.GetBaseData<ActivityData>(); }
	}

	public override void Reset()
	{
		activityClass.Clear();
	}

	public void SendReceiveAward(int activityId,int taskId)
	{
		ReceiveAwardSendVo send = new ReceiveAwardSendVo();
		send.activityId = activityId;
		send.taskId = taskId;
		NetManager.Ins.SendSocket(send);
	}

	public void SendcdkReq(int activityId,string cdk)
	{
		cdkReqSendVo send = new cdkReqSendVo();
		send.activityId = activityId;
		send.cdk = cdk;
		NetManager.Ins.SendSocket(send);
	}

	public void SendGetActivityTasksReq(int activityId)
	{
		GetActivityTasksReqSendVo send = new GetActivityTasksReqSendVo();
		send.activityId = activityId;
		NetManager.Ins.SendSocket(send);
	}
	
	public void Add(int activityType,BaseActVo clazz)
	{
		// A second Add for the same type is ignored, so the first registered object stays.
		if(!activityClass.ContainsKey(activityType))
		{
			activityClass.Add(activityType,clazz);
		}
	}
	
	public void remove(int activityType)
	{
		if(activityClass.ContainsKey(activityType))
		{
			activityClass.Remove(activityType);
		}
	}
	
	public BaseActVo get(int activityType)
	{
		// Unregistered types return null instead of throwing.
		if(activityClass.ContainsKey(activityType))
			return activityClass[activityType];
		else 
			return null;
	}

	public List<BaseActVo> GetActivityList()
	{
		// Builds a fresh list, so callers can change it without touching the registry.
		List<BaseActVo> bavList = new List<BaseActVo>();
		foreach(BaseActVo bav in activityClass.Values)
		{
			bavList.Add(bav);
		}
		return bavList;
	}
}
