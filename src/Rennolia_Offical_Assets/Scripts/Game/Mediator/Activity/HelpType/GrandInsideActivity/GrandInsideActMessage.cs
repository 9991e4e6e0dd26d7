/*
 * Defines four request/response pairs for inside activities, each made of a send vo, a response
 * message vo and a receiver. Every receiver casts the incoming message to its own response type,
 * applies the returned resources through ResourceData, then hands the task data to
 * InsideActivityData. Each request carries the activity id, and two of them also carry a task id
 * or a type.
 */
using System.Collections.Generic;

public class SgmlXFReqSendVo : BaseSendVo
{
	[MessageMember(1)]
	public int activityid;

	public SgmlXFReqSendVo()
	{
	}
}
public class SgmlXFRespMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public int activityid;

	[MessageMember(2)]
	public List<TaskMessageVo> tasks = new List<TaskMessageVo>();

	[MessageMember(3)]
	public ResourceMessageVo resource;

	public SgmlXFRespMessageVo()
	{
	}
}
public class SgmlXFRespReceive : BaseReceive
{
	public SgmlXFRespReceive()
	{
	}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		SgmlXFRespMessageVo sgmlXFRespMessageVo = baseMessageVo as SgmlXFRespMessageVo;
		ResourceData.Ins.UpdateResource(sgmlXFRespMessageVo.resource);
		// This response carries the whole task list, applied in one call with false as the last
		// argument. The ThreeVisitGrassHouseMediator state is refreshed afterwards.
		InsideActivityData.Ins.UpdateActivityTasks(sgmlXFRespMessageVo.activityid, sgmlXFRespMessageVo.tasks, false);
		MediatorManager.Ins.GetBaseMediator<ThreeVisitGrassHouseMediator>().RefreshState(true);
	}
}
public class SgmlQFReqSendVo : BaseSendVo
{
	[MessageMember(1)]
	public int activityid;

	[MessageMember(2)]
	public int taskid;

	public SgmlQFReqSendVo()
	{
	}
}
public class SgmlQFRespMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public int activityid;

	[MessageMember(2)]
	public TaskMessageVo task;

	[MessageMember(3)]
	public ResourceMessageVo resource;

	/// <summary>
	/// Passed to InsideActivityData.UpdateOtherData for this activity without being parsed here.
	/// </summary>
	[MessageMember(4)]
	public string otherData;

	public SgmlQFRespMessageVo()
	{
	}
}
public class SgmlQFRespReceive : BaseReceive
{
	public SgmlQFRespReceive()
	{
	}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		SgmlQFRespMessageVo sgmlQFRespMessageVo = baseMessageVo as SgmlQFRespMessageVo;
		ResourceData.Ins.UpdateResource(sgmlQFRespMessageVo.resource);
		// otherData is stored before the single task is updated; no other response here returns
		// otherData.
		InsideActivityData.Ins.UpdateOtherData(sgmlQFRespMessageVo.activityid, sgmlQFRespMessageVo.otherData);
		InsideActivityData.Ins.UpdateActivityTask(sgmlQFRespMessageVo.task, sgmlQFRespMessageVo.activityid, true);
	}
}
public class SgmlBuyQJReqSendVo : BaseSendVo
{
	[MessageMember(1)]
	public int activityid;

	public SgmlBuyQJReqSendVo()
	{
	}
}
public class SgmlBuyQJRespMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public int activityid;

	[MessageMember(2)]
	public TaskMessageVo task;

	[MessageMember(3)]
	public ResourceMessageVo resource;

	public SgmlBuyQJRespMessageVo()
	{
	}
}
public class SgmlBuyQJRespReceive : BaseReceive
{
	public SgmlBuyQJRespReceive()
	{
	}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		SgmlBuyQJRespMessageVo sgmlBuyQJRespMessageVo = baseMessageVo as SgmlBuyQJRespMessageVo;
		ResourceData.Ins.UpdateResource(sgmlBuyQJRespMessageVo.resource);
		InsideActivityData.Ins.UpdateActivityTask(sgmlBuyQJRespMessageVo.task, sgmlBuyQJRespMessageVo.activityid, true);
	}
}
public class TYJYBuyReqSendVo : BaseSendVo
{
	[MessageMember(1)]
	public int activityid;

	[MessageMember(2)]
	public int type;

	public TYJYBuyReqSendVo()
	{
	}
}
public class TYJYBuyRespMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public int activityid;

	[MessageMember(2)]
	public TaskMessageVo task;

	[MessageMember(3)]
	public ResourceMessageVo resource;

	public TYJYBuyRespMessageVo()
	{
	}
}
public class TYJYBuyRespReceive : BaseReceive
{
	public TYJYBuyRespReceive()
	{
	}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		TYJYBuyRespMessageVo tYJYBuyRespMessageVo = baseMessageVo as TYJYBuyRespMessageVo;
		ResourceData.Ins.UpdateResource(tYJYBuyRespMessageVo.resource);
		InsideActivityData.Ins.UpdateActivityTask(tYJYBuyRespMessageVo.task, tYJYBuyRespMessageVo.activityid, true);
	}
}
