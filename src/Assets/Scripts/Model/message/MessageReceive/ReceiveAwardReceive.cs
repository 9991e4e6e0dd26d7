/*
 * Handles the reply to claiming an activity reward. Resources are applied first. Then the claimed
 * activity's type decides which task store is updated and how the won items are shown. Generals
 * are queued into RecruitSuccessMediator, which is opened once after queuing, and other items
 * appear as item tips or in an activity panel. ThreeVisitGrassHouse and PeachSworn show their
 * items inside their own branches, and SliverTreasury hands them to SilverTurntableData. All other
 * types use the common display after the switch.
 */
using System.Collections.Generic;

/// <summary>
/// 领取活动奖励 0202
/// </summary>
public class ReceiveAwardMessageVo : BaseMessageVo
{
	/// <summary>
	/// 活动ID
	/// </summary>
	[MessageMember(1)]
	public int activityId;
	/// <summary>
	/// 任务data
	/// </summary>
	[MessageMember(2)]
	public TaskMessageVo task;
	/// <summary>
	/// 官职等资源
	/// </summary>
	[MessageMember(3)]
	public ResourceMessageVo resource;
	/// <summary>
	/// 中奖物品
	/// </summary>
	[MessageMember(4)]
	public List<ShowItemMessageVo> items;
}

public class ReceiveAwardReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		ReceiveAwardMessageVo receiveMessageVo = (ReceiveAwardMessageVo)baseMessageVo;
		// Resources are updated even when the activity id is not found in ActivityData.
		ResourceData.Ins.UpdateResource(receiveMessageVo.resource);
		BaseActVo activityVo = ActivityData.Ins.get(receiveMessageVo.activityId);
		if (activityVo != null)
		{
			switch (activityVo.type)
			{
				case ActivityType.CaoChongWeigh:
					break;
				case ActivityType.ThreeVisitGrassHouse:
					//刷新框
					InsideActVo insVo = InsideActivityData.Ins.GetActivity(receiveMessageVo.activityId);
					if (insVo != null)
					{
						// With four or more tasks, every task after the first is removed, so the
						// list is cut back to one entry before the activity data is refreshed.
						// With fewer than four tasks the list is left as it is.
						if (insVo.tasks.Count >= 4)
						{
							while (insVo.tasks.Count > 1)
							{
								//移除
								insVo.tasks.RemoveAt(1);
							}
						}
					}
					ThreeVisitGrassHouseActivityData.Ins.UpdateThreeVisitActivity();
					List<ShowItemMessageVo> normalList = new List<ShowItemMessageVo>();
					bool hasGeneral = false;
					//如果是武将，压入队列，队列刷新后，截图然后再压入
					for (int i = 0; i < receiveMessageVo.items.Count; i++)
					{
						// An item's type is its id divided by GlobalConfig.itemTypeDeviation using
						// integer division. The general id that gets queued is the item id divided
						// by GlobalConfig.generalRarityDeviation.
						if ((receiveMessageVo.items[i].itemId / GlobalConfig.itemTypeDeviation) == (int)ItemType.General)
						{
							//武将
							hasGeneral = true;
							MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(receiveMessageVo.items[i].itemId / GlobalConfig.generalRarityDeviation);
						}
						else
						{
							normalList.Add(receiveMessageVo.items[i]);
						}
					}
					//更新活动面板
					if (hasGeneral)
					{
						MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
					}
					// Only non-general items reach the panel. The list is empty when every item
					// was a general.
					MediatorManager.Ins.GetBaseMediator<ThreeVisitGrassHouseMediator>().RefreshRewardShow(normalList);

					break;
				case ActivityType.PeachSworn:
					MediatorManager.Ins.GetBaseMediator<PeachSwornActivityMediator>().ProductEffect(receiveMessageVo.task.taskId);
					// Delay before the rewards are shown: tasks 1 and 3 wait 1.5, task 2 waits
					// 2.5, and any other task id waits 0, all counted from the effect started
					// above.
					float delayTime = 0;
					if (receiveMessageVo.task.taskId == 1)
					{
						delayTime = 1.5f;
					}
					else if (receiveMessageVo.task.taskId == 2)
					{
						delayTime = 2.5f;
					}
					else if (receiveMessageVo.task.taskId == 3)
					{
						delayTime = 1.5f;
					}
					// The callback captures receiveMessageVo and activityVo and reads them when
					// the timer fires. With exactly two items, only the first is shown: as a
					// general, or in ThreeVisitOtherRewardMediator with a button label chosen by
					// task id. With one item, that item is shown as a general or as a tip. Any
					// other count shows nothing.
					TimerMgr.Ins.AddTimer((objs) => {
						if (receiveMessageVo.items.Count == 2)
						{
							string btnName = string.Empty;
							InsideActVo insVo2 = InsideActivityData.Ins.GetActivity(receiveMessageVo.activityId);
							if (receiveMessageVo.task.taskId == 1)
							{
								btnName = Language.GetTextByLanguageId(1133);
							}
							else if (receiveMessageVo.task.taskId == 2)
							{
								btnName = Language.GetTextByLanguageId(1134);
							}
							else
							{
								btnName = Language.GetTextByLanguageId(1135);
							}
							if ((receiveMessageVo.items[0].itemId / GlobalConfig.itemTypeDeviation) == (int)ItemType.General)
							{
								//武将
								MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(receiveMessageVo.items[0].itemId / GlobalConfig.generalRarityDeviation);
								MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
							}
							else
							{
								MediatorManager.Ins.GetBaseMediator<ThreeVisitOtherRewardMediator>().OpenWithShowItemMessageVo(receiveMessageVo.items[0], btnName, activityVo.type);
							}

						}
						else if (receiveMessageVo.items.Count == 1)
						{
							// hasGeneral is declared in the ThreeVisitGrassHouse section. Switch
							// sections share one scope, so this path must assign it before reading
							// it.
							hasGeneral = false;
							foreach (ShowItemMessageVo item in receiveMessageVo.items)
							{
								if ((item.itemId / GlobalConfig.itemTypeDeviation) == (int)ItemType.General)
								{
									MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(item.itemId / GlobalConfig.generalRarityDeviation);
									hasGeneral = true;
								}
								else
								{
									MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0, 0);
								}
							}
							if (hasGeneral)
							{
								MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
							}
						}
					}, delayTime, TimerMgr.eTaskType.OneTime);
					break;
				case ActivityType.SliverTreasury:
					// SliverTreasury, HardWorkingWarBook, GemShopTroops, SevenDayHappy and
					// ArmyFlag update the single claimed task in InsideActivityData. The default
					// branch updates it in DBOActivityData instead.
					InsideActivityData.Ins.UpdateActivityTask(receiveMessageVo.task, receiveMessageVo.activityId, true);
					break;
				case ActivityType.GrassBoatBorrowArrow:
					break;
				case ActivityType.HardWorkingWarBook:
					InsideActivityData.Ins.UpdateActivityTask(receiveMessageVo.task, receiveMessageVo.activityId, true);
					break;
				case ActivityType.GemShopTroops:
					InsideActivityData.Ins.UpdateActivityTask(receiveMessageVo.task, receiveMessageVo.activityId, true);
					break;
				case ActivityType.SevenDayHappy:
					InsideActivityData.Ins.UpdateActivityTask(receiveMessageVo.task, receiveMessageVo.activityId, true);
					break;
				case ActivityType.ArmyFlag:
					InsideActivityData.Ins.UpdateActivityTask(receiveMessageVo.task, receiveMessageVo.activityId, true);
					break;
				case ActivityType.SevenCaptureMH:
					
					break;
				default:
					DBOActivityData.Ins.UpdateActivityTask(receiveMessageVo.task, receiveMessageVo.activityId);
					break;
			}

			// Items are shown here only for types whose branch did not already handle them.
			// SliverTreasury stores its items in SilverTurntableData instead of showing them.
			if (activityVo.type == ActivityType.SliverTreasury)
			{
				SilverTurntableData.Ins.curRewardItems = receiveMessageVo.items;
			}
			else if(activityVo.type != ActivityType.PeachSworn && activityVo.type != ActivityType.ThreeVisitGrassHouse)
			{
				bool hasGeneral = false;
				foreach (ShowItemMessageVo item in receiveMessageVo.items)
				{
					// Null entries in items are skipped.
					if (item != null)
					{
						if ((item.itemId / GlobalConfig.itemTypeDeviation) == (int)ItemType.General)
						{
							//武将
							MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(item.itemId / GlobalConfig.generalRarityDeviation);
							hasGeneral = true;
						}
						else
						{
							// These tips take the same arguments as cdkRespReceive, including -200
							// as the last argument. The PeachSworn one-item path passes 0 there.
							MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0, -200f);
						}
					}
				}
				if (hasGeneral)
				{
					MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
				}
			}
		}
	}
}
