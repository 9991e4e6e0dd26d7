/*
 * Applies a server push of task data for one activity. The activity's type, looked up through
 * ActivityData, decides whether InsideActivityData or DBOActivityData receives the tasks and, for
 * some types, the extra data. Unknown ids are ignored. Unlike the fetch reply in
 * GetActivityTasksRespReceive, every UpdateActivityTasks call here passes false as its third
 * argument.
 */
using System.Collections.Generic;

/// <summary>
/// 推送活动任务数据 0908
/// </summary>
public class PushActivityTaskDataMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public int activityId;
	[MessageMember(2)]
	public List<TaskMessageVo> task = new List<TaskMessageVo>();
	[MessageMember(3)]
	public string otherData;

}


public class PushActivityTaskDataReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){

		PushActivityTaskDataMessageVo receiveVo = (PushActivityTaskDataMessageVo)baseMessageVo;

		BaseActVo activityVo = ActivityData.Ins.get(receiveVo.activityId);
		if (activityVo != null)
		{
			switch (activityVo.type)
			{
				case ActivityType.ThreeVisitGrassHouse:
					InsideActivityData.Ins.UpdateOtherData(receiveVo.activityId, receiveVo.otherData);
					InsideActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
				// Unlike the fetch reply, a PeachSworn push also stores the extra data.
				case ActivityType.PeachSworn:
					InsideActivityData.Ins.UpdateOtherData(receiveVo.activityId, receiveVo.otherData);
					InsideActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
				case ActivityType.CaoChongWeigh:
					break;
				case ActivityType.SliverTreasury:
					InsideActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
				case ActivityType.GrassBoatBorrowArrow:
					break;
				case ActivityType.HardWorkingWarBook:
					InsideActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
				case ActivityType.GemShopTroops:
					InsideActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
				case ActivityType.SevenDayHappy:
					InsideActivityData.Ins.UpdateOtherData(receiveVo.activityId, receiveVo.otherData);
					InsideActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
				// An ArmyFlag push stores only the tasks, while the fetch reply for the same type
				// also stores the extra data.
				case ActivityType.ArmyFlag:
					InsideActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
				case ActivityType.SevenCaptureMH:
					
					break;
				// Every other type, FirstChargeReward included, goes to DBOActivityData. It always
				// gets both extra data and tasks here, without the existence check that the fetch
				// reply makes.
				default:
					DBOActivityData.Ins.UpdateOtherData(receiveVo.activityId, receiveVo.otherData);
					DBOActivityData.Ins.UpdateActivityTasks(receiveVo.activityId, receiveVo.task, false);
					break;
			}
		}
	}
}
