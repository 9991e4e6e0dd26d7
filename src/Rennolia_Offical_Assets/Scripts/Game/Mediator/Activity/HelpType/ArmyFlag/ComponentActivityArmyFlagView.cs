/*
 * Shows one army-flag activity task. UpdateUI(InsActTaskVo, index, posIndex) fills the tip text
 * from a describe config and from the activity's ';'-separated message fields, then rebuilds the
 * reward items, then passes the task's TaskMessageVo to UpdateUI(TaskMessageVo). That second
 * method sets the button label, whether the button is enabled, and the progress label. The task is
 * kept in curActTaskVo and shared with the click handler, so UpdateUI must run before any click.
 * On click, a claimable task sends a receive-award request, and an unfinished task reads a jump
 * type from the task's detail list, closes the activity panel and opens another screen.
 */
using System;
using System.Collections.Generic;

public class ComponentActivityArmyFlagView : BaseComponentView
{
	public CButton btn_task_state;

	public CLabel lbl_btn_name;

	public CLabel lbl_progress;

	public CScrollPanel spl_coin_items;

	public CLabel lbl_tip;

	public CLabel lbl_num;

	public CSprite sp_gold_icon;

	/// <summary>
	/// Set only when UpdateUI finds the activity and the task's config. The click handler and
	/// UpdateUI(TaskMessageVo) both read it without a null check.
	/// </summary>
	private InsActTaskVo curActTaskVo;

	public ComponentActivityArmyFlagView()
	{
	}

	protected override void GetCom()
	{
		this.btn_task_state = (this.panel.GetCom("(Button)btn_task_state") as CButton);
		this.lbl_btn_name = (this.panel.GetCom("(Label)lbl_btn_name") as CLabel);
		this.lbl_progress = (this.panel.GetCom("(Label)lbl_progress") as CLabel);
		this.spl_coin_items = (this.panel.GetCom("(ScrollPanel)spl_coin_items") as CScrollPanel);
		this.lbl_tip = (this.panel.GetCom("(Label)lbl_tip") as CLabel);
		this.lbl_num = (this.panel.GetCom("(Label)lbl_num") as CLabel);
		this.sp_gold_icon = (this.panel.GetCom("(Sprite)sp_gold_icon") as CSprite);
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.btn_task_state.SetClickDelegate(new ClickDelegate(this.BtnClickGetReward));
	}

	/// <summary>
	/// Acts on the stored message. If receiveProgress is 1 it only logs, if progress is 1 it sends
	/// a receive-award request for this activity and task, and otherwise it tries a jump. With no
	/// message yet the click does nothing.
	/// </summary>
	private void BtnClickGetReward(CButton resource)
	{
		if (this.curActTaskVo.messageVo == null)
		{
			return;
		}
		if (this.curActTaskVo.messageVo.receiveProgress == 1f)
		{
			LogUtil.Log_chq("已经领取");
		}
		else if (this.curActTaskVo.messageVo.progress == 1f)
		{
			ActivityData.Ins.SendReceiveAward(this.curActTaskVo.activityId, this.curActTaskVo.taskId);
		}
		else
		{
			// Each lookup below must succeed: the current tab, the task in that tab, then its
			// inside config. If any of them fails, the click does nothing and the panel stays
			// open.
			CurSelectArmyFlagMessageVo curArmyFlagMessageVo = ArmyFlagActivityData.Ins.curArmyFlagMessageVo;
			if (curArmyFlagMessageVo != null)
			{
				int curTab = curArmyFlagMessageVo.curTab;
				if (ArmyFlagActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(curTab))
				{
					if (ArmyFlagActivityData.Ins.dicInsTaskItem_Vo[curTab].ContainsKey(this.curActTaskVo.taskId))
					{
						if (ArmyFlagActivityData.Ins.dicInsTaskItem_Vo[curTab][this.curActTaskVo.taskId].insideConfigVo != null)
						{
							// The task index is treated as 1-based. Index 2 with detail list
							// "1;17;30" reads "17", which opens recruit. Index 0, or any index
							// above the list's count, skips the jump.
							int taskIndexByTaskID = ArmyFlagActivityData.Ins.GetTaskIndexByTaskID(this.curActTaskVo.taskId);
							List<string> detail1List = ArmyFlagActivityData.Ins.dicInsTaskItem_Vo[curTab][this.curActTaskVo.taskId].insideConfigVo.GetDetail1List();
							if (detail1List.Count >= taskIndexByTaskID && taskIndexByTaskID > 0)
							{
								// The activity panel is closed before the jump type is read, so it
								// closes for every type that passes the index check, including the
								// types that open nothing.
								MediatorManager.Ins.GetBaseMediator<ArmyFlagActivityMediator>().Close(null);
								switch (GameUtil.IntParse(detail1List[taskIndexByTaskID - 1]))
								{
								case 1:
									MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
									break;
								case 2:
									MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
									break;
								case 14:
									break;
								case 16:
									break;
								case 17:
									MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
									break;
								case 18:
									// A level-gated jump opens its screen only when a current role
									// exists and its level reaches the configured open level;
									// otherwise a three-second tip with language text 13 appears.
									// UpdateUI(TaskMessageVo) applies the same gates to the
									// button, so a jump type added or changed here must be changed
									// there as well.
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.StrategicsOpenPlayerLevel)
									{
										MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
									}
									else
									{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13), 3f);
									}
									break;
								case 19:
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.EquipOpenPlayerLevel)
									{
										MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
									}
									else
									{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13), 3f);
									}
									break;
								case 20:
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.EquipOpenPlayerLevel)
									{
										MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
									}
									else
									{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13), 3f);
									}
									break;
								case 21:
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.GeneralOpenPlayerLevel)
									{
										MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().SetCurEFunctionType(false);
									}
									else
									{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13), 3f);
									}
									break;
								case 22:
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.GemOpenPlayerLevel)
									{
										MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
									}
									else
									{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13), 3f);
									}
									break;
								case 26:
									MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.atkState);
									break;
								case 27:
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.ExpeditionOpenPlayerLevel)
									{
										MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Open();
									}
									else
									{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13), 3f);
									}
									break;
								case 28:
									break;
								case 29:
									MediatorManager.Ins.OpenBuilding();
									break;
								case 30:
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.InstanceOpenPlayerLevel)
									{
										MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
									}
									else
									{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13), 3f);
									}
									break;
								case 31:
									if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.InstanceOpenPlayerLevel)
									{
										BattleData.Ins.IsLightingState = false;
										MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
									}
									else
									{
										// Unlike the other gates, this tip uses language text 14,
										// filled with the required level as a string.
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(14, new object[]
										{
											CurConfigManager.Ins.InstanceOpenPlayerLevel.ToString()
										}), 3f);
									}
									break;
								case 32:
									MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().Open();
									break;
								case 33:
									MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.atkState);
									break;
								default:
									LogUtil.Log_chq("没有累计充值的这种跳转类型");
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// index picks this task's entry in the describe id list and in the requirement, param2, reward
	/// and number lists. posIndex picks the entry in sortParam1 that is used for %s2. A placeholder
	/// that is not replaced stays in the text as written.
	/// </summary>
	public void UpdateUI(InsActTaskVo taskVo, int index, int posIndex = 0)
	{
		InsideActVo activity = InsideActivityData.Ins.GetActivity(taskVo.activityId);
		// If the activity, its message or the task config is missing, nothing is updated, not even
		// curActTaskVo, so the view keeps showing the previous task.
		if (activity != null && activity.messageVo != null && taskVo.insideConfigVo != null)
		{
			this.curActTaskVo = taskVo;
			List<int> desIDList = taskVo.insideConfigVo.GetDesIDList();
			// An index past the end of the describe list leaves lbl_tip unchanged, but the rewards
			// and the button are still refreshed.
			if (desIDList != null && desIDList.Count > index)
			{
				int itemID = desIDList[index];
				ActivityDescribeConfigVo activityDescribeConfigVo = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(itemID);
				if (activityDescribeConfigVo != null)
				{
					string text = activityDescribeConfigVo.list_des;
					// For describe id 3160, the requirement entry is a main-task config id, and
					// %s1 becomes that task's chapter and name joined by "-". Chapter 3 with name
					// 5 gives "3-5". An unknown id leaves %s1 in place.
					if (desIDList[index] == 3160)
					{
						if (activity.messageVo.requirement.Split(new char[]
						{
							';'
						}).Length > index)
						{
							int mainTaskId = GameUtil.IntParse(activity.messageVo.requirement.Split(new char[]
							{
								';'
							})[index]);
							InstanceMainTaskConfigVo instanceMainTaskConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(mainTaskId);
							if (instanceMainTaskConfigVo != null)
							{
								text = text.Replace("%s1", instanceMainTaskConfigVo.chapter + "-" + instanceMainTaskConfigVo.name);
							}
						}
					}
					else if (activity.messageVo.requirement.Split(new char[]
					{
						';'
					}).Length > index)
					{
						// For any other id, %s1 takes the raw requirement entry. Requirement
						// "5;10;20" with index 1 gives "10".
						string newValue = activity.messageVo.requirement.Split(new char[]
						{
							';'
						})[index];
						text = text.Replace("%s1", newValue);
					}
					// The gold icon is shown only when the text contains %i. The marker is then
					// replaced by eight spaces, which leaves a gap in the label.
					if (text.Contains("%i"))
					{
						this.sp_gold_icon.SetActive(true);
					}
					else
					{
						this.sp_gold_icon.SetActive(false);
					}
					text = text.Replace("%i", "        ");
					// %s3 takes param2's entry at index. A null param2, or one that is too short,
					// leaves %s3 as is.
					if (activity.messageVo.param2 != null)
					{
						string[] param2Values = activity.messageVo.param2.Split(new char[]
						{
							';'
						});
						if (param2Values.Length > 0 && index < param2Values.Length)
						{
							text = text.Replace("%s3", param2Values[index]);
						}
					}
					// For these six describe ids, param1's entry is a 1-based position in
					// list_txt. With param1 "2;1", index 0 and list_txt "a;b;c", %s2 becomes "b".
					// A value of 0, or one past the end of the list, leaves %s2 untouched.
					if (desIDList[index] == 3050 || desIDList[index] == 3060 || desIDList[index] == 3080 || desIDList[index] == 3090 || desIDList[index] == 3170 || desIDList[index] == 3180)
					{
						if (activity.messageVo.param1 != null)
						{
							string[] param1Values = activity.messageVo.param1.Split(new char[]
							{
								';'
							});
							if (param1Values.Length > 0 && activityDescribeConfigVo.list_txt != null && activityDescribeConfigVo.list_txt.Length > 0)
							{
								string[] txtValues = activityDescribeConfigVo.list_txt.Split(new char[]
								{
									';'
								});
								if (txtValues != null && index < param1Values.Length && GameUtil.IntParse(param1Values[index]) - 1 < txtValues.Length && GameUtil.IntParse(param1Values[index]) - 1 >= 0)
								{
									string newValue = txtValues[GameUtil.IntParse(param1Values[index]) - 1];
									text = text.Replace("%s2", newValue);
								}
							}
						}
					}
					else if (desIDList[index] == 3100)
					{
						if (activity.messageVo.sortParam1 != null)
						{
							// For 3100, sortParam1 holds gem config ids, and %s2 becomes the name
							// of the gem at posIndex, not at index.
							string[] gemParams = activity.messageVo.sortParam1.Split(new char[]
							{
								';'
							});
							if (gemParams.Length > 0 && posIndex < gemParams.Length)
							{
								GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(GameUtil.IntParse(gemParams[posIndex]));
								if (gemConfigVo != null)
								{
									text = text.Replace("%s2", gemConfigVo.gemname);
								}
							}
						}
					}
					else if (activity.messageVo.sortParam1 != null)
					{
						// Every other describe id puts the raw sortParam1 entry at posIndex into
						// %s2.
						string[] sortParams = activity.messageVo.sortParam1.Split(new char[]
						{
							';'
						});
						if (sortParams.Length > 0 && posIndex < sortParams.Length)
						{
							text = text.Replace("%s2", sortParams[posIndex]);
						}
					}
					this.lbl_tip.Text = text;
				}
			}
			// Reward ids and counts are parallel lists, with ';' between tasks and '|' between
			// items. Reward "1001|1002;2001" with number "5|3;10" and index 0 shows 1001 x5 and
			// 1002 x3. If the lengths differ at either level, no rewards are shown.
			this.spl_coin_items.ClearItem();
			string[] rewards = taskVo.insideConfigVo.reward.Split(new char[]
			{
				';'
			});
			string[] numbers = taskVo.insideConfigVo.number.Split(new char[]
			{
				';'
			});
			if (rewards.Length == numbers.Length && rewards.Length > index)
			{
				string[] rewardIds = rewards[index].Split(new char[]
				{
					'|'
				});
				string[] rewardCounts = numbers[index].Split(new char[]
				{
					'|'
				});
				if (rewardCounts.Length == rewardIds.Length)
				{
					for (int i = 0; i < rewardIds.Length; i++)
					{
						int itemId = GameUtil.IntParse(rewardIds[i]);
						int itemCount = GameUtil.IntParse(rewardCounts[i]);
						// An item id of 0 is skipped, but its count is still used up, so ids and
						// counts stay paired by position.
						if (itemId != 0)
						{
							ComponentItemView componentItemView = this.spl_coin_items.AddItem<ComponentItemView>();
							componentItemView.ShowItem(itemId, itemCount, 1f, string.Empty, 0);
							componentItemView.panel.go.transform.localScale = UnityEngine.Vector3.one * 0.75f;
						}
					}
					this.spl_coin_items.Reposition(true);
				}
			}
			// The button and progress are refreshed from the task's own message. A null message
			// leaves them as they were.
			this.UpdateUI(taskVo.messageVo);
		}
	}

	/// <summary>
	/// Must run after UpdateUI(InsActTaskVo, ...), because it writes into curActTaskVo. States are
	/// checked in order: received (language 15, disabled), then completed (language 16, enabled),
	/// and otherwise a state picked by the task's jump type.
	/// </summary>
	public void UpdateUI(TaskMessageVo messageVo)
	{
		if (messageVo != null)
		{
			// Storing the message here keeps the click handler in step with what the button shows.
			this.curActTaskVo.messageVo = messageVo;
			if (messageVo.receiveProgress == 1f)
			{
				this.lbl_btn_name.Text = Language.GetTextByLanguageId(15);
				this.btn_task_state.SetEnable(false);
			}
			else if (messageVo.progress == 1f)
			{
				this.lbl_btn_name.Text = Language.GetTextByLanguageId(16);
				this.btn_task_state.SetEnable(true);
			}
			else
			{
				InsideActVo activity = InsideActivityData.Ins.GetActivity(this.curActTaskVo.activityId);
				if (activity != null && activity.messageVo != null)
				{
					this.lbl_btn_name.Text = Language.GetTextByLanguageId(17);
					// The config id selects the entry in dicActs, and the 1-based task index
					// selects the jump type in that entry's details1. If a lookup fails, the label
					// is already language 17 but the enabled state is left as it was.
					int configIDByTaskID = ArmyFlagActivityData.Ins.GetConfigIDByTaskID(messageVo.taskId);
					int taskIndexByTaskID = ArmyFlagActivityData.Ins.GetTaskIndexByTaskID(messageVo.taskId);
					if (activity.messageVo.dicActs.ContainsKey(configIDByTaskID))
					{
						string[] details = activity.messageVo.dicActs[configIDByTaskID].details1.Split(new char[]
						{
							';'
						});
						if (details.Length >= taskIndexByTaskID && taskIndexByTaskID > 0)
						{
							// Mirrors BtnClickGetReward. Types that jump enable the button, and
							// level-gated types enable it only at the open level. Types 14, 16 and
							// 28 open nothing on click, so they disable the button and show
							// language 18.
							switch (GameUtil.IntParse(details[taskIndexByTaskID - 1]))
							{
							case 1:
								this.btn_task_state.SetEnable(true);
								break;
							case 2:
								this.btn_task_state.SetEnable(true);
								break;
							case 14:
								this.btn_task_state.SetEnable(false);
								this.lbl_btn_name.Text = Language.GetTextByLanguageId(18);
								break;
							case 16:
								this.btn_task_state.SetEnable(false);
								this.lbl_btn_name.Text = Language.GetTextByLanguageId(18);
								break;
							case 17:
								this.btn_task_state.SetEnable(true);
								break;
							case 18:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.StrategicsOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 19:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.EquipOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 20:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.EquipOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 21:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.GeneralOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 22:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.GemOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 26:
								this.btn_task_state.SetEnable(true);
								break;
							case 27:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.ExpeditionOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 28:
								this.btn_task_state.SetEnable(false);
								this.lbl_btn_name.Text = Language.GetTextByLanguageId(18);
								break;
							case 29:
								this.btn_task_state.SetEnable(true);
								break;
							case 30:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.InstanceOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 31:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.InstanceOpenPlayerLevel)
								{
									this.btn_task_state.SetEnable(true);
								}
								else
								{
									this.btn_task_state.SetEnable(false);
								}
								break;
							case 32:
								this.btn_task_state.SetEnable(true);
								break;
							case 33:
								this.btn_task_state.SetEnable(true);
								break;
							// Type 99 keeps whatever enabled state the button already had.
							case 99:
								break;
							default:
								this.btn_task_state.SetEnable(false);
								LogUtil.Log_chq("没有累计充值的这种跳转类型");
								break;
							}
						}
					}
				}
			}
			// Progress is worked out for every message, whatever the button state above.
			InsideActVo activity2 = InsideActivityData.Ins.GetActivity(this.curActTaskVo.activityId);
			if (activity2 != null && activity2.messageVo != null)
			{
				int taskIndexByTaskID2 = ArmyFlagActivityData.Ins.GetTaskIndexByTaskID(messageVo.taskId);
				string[] requirements = activity2.messageVo.requirement.Split(new char[]
				{
					';'
				});
				// The same 1-based index reads the target: index 1 with requirement "5;10" gives
				// 5.
				if (taskIndexByTaskID2 >= 1 && requirements.Length > taskIndexByTaskID2 - 1)
				{
					int target = GameUtil.IntParse(requirements[taskIndexByTaskID2 - 1]);
					int configIDByTaskID2 = ArmyFlagActivityData.Ins.GetConfigIDByTaskID(messageVo.taskId);
					if (activity2.messageVo.dicActs.ContainsKey(configIDByTaskID2))
					{
						string[] jumpTypes = activity2.messageVo.dicActs[configIDByTaskID2].details1.Split(new char[]
						{
							';'
						});
						if (jumpTypes.Length > taskIndexByTaskID2 - 1)
						{
							int jumpType = GameUtil.IntParse(jumpTypes[taskIndexByTaskID2 - 1]);
							// Jump type 0 leaves the progress label unchanged.
							if (jumpType != 0)
							{
								if (jumpType == 31)
								{
									// For jump type 31, only the last digit is the target, so 25
									// becomes 5.
									target %= 10;
								}
								int achieve = messageVo.achieve;
								// Achieved values above the target are capped: achieve 7 with
								// target 5 shows "5/5".
								if (achieve >= target)
								{
									this.lbl_progress.Text = target + "/" + target;
								}
								else
								{
									this.lbl_progress.Text = achieve + "/" + target;
								}
							}
						}
					}
				}
			}
		}
	}
}
