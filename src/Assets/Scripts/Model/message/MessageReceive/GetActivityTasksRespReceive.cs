/*
 * Handles the reply to a task fetch for one activity. It looks the activity up in ActivityData by
 * id, ignores unknown ids, and uses the activity's type to send the task list, and for some types
 * the extra data, to either InsideActivityData or DBOActivityData. Every UpdateActivityTasks call
 * here passes true as its third argument, except the default branch when DBOActivityData already
 * holds the activity.
 */
using System.Collections.Generic;

/// <summary>
/// 拉取任务信息请求 0903
/// </summary>
public class GetActivityTasksRespMessageVo : BaseMessageVo
{
	/// <summary>
	/// 活动ID
	/// </summary>
	[MessageMember(1)]
	public int activityId;
	/// <summary>
	/// 任务
	/// </summary>
	[MessageMember(2)]
	public List<TaskMessageVo> tasks = new List<TaskMessageVo>();

	/// <summary>
	/// 额外数据
	/// </summary>
	[MessageMember(3)]
	public string otherData;
}


public class GetActivityTasksRespReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		GetActivityTasksRespMessageVo vo = (GetActivityTasksRespMessageVo)baseMessageVo;

		BaseActVo activityVo = ActivityData.Ins.get(vo.activityId);
		if (activityVo != null)
		{
			switch (activityVo.type)
			{
				case ActivityType.ThreeVisitGrassHouse:
					InsideActivityData.Ins.UpdateOtherData(vo.activityId, vo.otherData);
					InsideActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				case ActivityType.PeachSworn:
					InsideActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				// CaoChongWeigh, GrassBoatBorrowArrow and SevenCaptureMH have empty branches, so
				// the reply is discarded for those types.
				case ActivityType.CaoChongWeigh:
					break;
				case ActivityType.SliverTreasury:
					InsideActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				case ActivityType.GrassBoatBorrowArrow:
					break;
				case ActivityType.HardWorkingWarBook:
					InsideActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				case ActivityType.GemShopTroops:
					InsideActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				case ActivityType.SevenCaptureMH:
					
					break;
				// FirstChargeReward is the only named type in this switch whose data goes to
				// DBOActivityData instead of InsideActivityData.
				case ActivityType.FirstChargeReward:
					DBOActivityData.Ins.UpdateOtherData(vo.activityId, vo.otherData);
					DBOActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				case ActivityType.SevenDayHappy:
					InsideActivityData.Ins.UpdateOtherData(vo.activityId, vo.otherData);
					InsideActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				case ActivityType.ArmyFlag:
					InsideActivityData.Ins.UpdateOtherData(vo.activityId, vo.otherData);
					InsideActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					break;
				default:
					// When DBOActivityData does not hold the activity yet, both extra data and
					// tasks are written with true. Otherwise only the tasks are updated, with
					// false, and the reply's otherData is not applied.
					if (DBOActivityData.Ins.GetActivity(vo.activityId) == null)
					{
						DBOActivityData.Ins.UpdateOtherData(vo.activityId, vo.otherData);
						DBOActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, true);
					}
					else
					{
						//更新气泡不需要didset调用
						DBOActivityData.Ins.UpdateActivityTasks(vo.activityId, vo.tasks, false);
					}
					
					break;
			}
		}
	}
}
