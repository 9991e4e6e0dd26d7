/*
 * Drives one task row of an activity: the description text, the reward icons, the progress label
 * and a single action button. UpdateUI(ActTaskVo, ...) builds the text from
 * ActivityDescribeConfigVo placeholders and fills the rewards, then calls UpdateUI(TaskMessageVo),
 * which can also run alone when only the task's server state changes. The button's label and
 * enabled state come from receiveProgress, progress and the activity's actType. BtnClickGetReward
 * checks the same three states and either claims the reward or closes ActivityMediator and opens
 * another screen. curActTaskVo, stored by the first UpdateUI, is the state both handlers read.
 */
using System;
using System.Collections.Generic;

public class ComponentActivityAccumulateView : BaseComponentView
{
    public CButton btn_task_state;

    public CLabel lbl_btn_name;

    public CLabel lbl_progress;

    public CScrollPanel spl_coin_items;

    public CLabel lbl_tip;

    public CLabel lbl_num;

    public CSprite sp_gold_icon;

    /// <summary>
    /// Set by UpdateUI(ActTaskVo, ...) and read by the click handler and by
    /// UpdateUI(TaskMessageVo); it stays null until the first UpdateUI call that finds its
    /// activity.
    /// </summary>
    private ActTaskVo curActTaskVo;

    public ComponentActivityAccumulateView()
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

    public override void InitFontSettingKorea()
    {
        this.lbl_btn_name.FontSize = 24;
        this.lbl_progress.FontSize = 18;
        this.lbl_tip.FontSize = 16;
        this.lbl_num.FontSize = 16;
        this.sp_gold_icon.tf.localPosition = new UnityEngine.Vector3(78f, 0f, 0f);
    }

    /// <summary>
    /// Checks the task states in the same order as UpdateUI(TaskMessageVo): received, then
    /// completed, then in progress.
    /// </summary>
    private void BtnClickGetReward(CButton resource)
    {
        if (this.curActTaskVo.messageVo == null)
        {
            return;
        }
        // A receiveProgress of exactly 1 means the reward was already taken, so only a log line is
        // written.
        if (this.curActTaskVo.messageVo.receiveProgress == 1f)
        {
            LogUtil.Log_chq("已经领取");
        }
        else if (this.curActTaskVo.messageVo.progress == 1f)
        {
            // Completed but not received: asks ActivityData to claim the reward, identified by
            // activity id and task id.
            ActivityData.Ins.SendReceiveAward(this.curActTaskVo.activityId, this.curActTaskVo.taskId);
        }
        else
        {
            // Not yet complete: the activity's actType decides which screen to open.
            DBOActVo activity = DBOActivityData.Ins.GetActivity(this.curActTaskVo.activityId);
            if (activity != null && activity.messageVo != null)
            {
                // ActivityMediator is closed before the switch, so for types 14, 16 and 28, which
                // open nothing, a click only closes it; UpdateUI(TaskMessageVo) disables the
                // button for those types.
                MediatorManager.Ins.GetBaseMediator<ActivityMediator>().Close(null);
                switch (activity.messageVo.actType)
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
								// Level-gated jumps open their target only when a current role
								// exists and has reached the configured level; otherwise language
								// text 13 is shown as a tip. Keep these checks in step with the
								// matching cases in UpdateUI(TaskMessageVo), which enable the
								// button with the same tests.
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel)
								{
										MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
								}
								break;
								case 19:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
								{
										MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
								}
								break;
								case 20:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
								{
										MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
								}
								break;
								case 21:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel)
								{
										// Type 21 does not call Open; it goes through
										// SetCurEFunctionType(false) on GeneralTeamMediator.
										MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().SetCurEFunctionType(false);
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
								}
								break;
								case 22:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
								{
										MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
								}
								break;
								case 26:
								MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.atkState);
								break;
								case 27:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel)
								{
										MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Open();
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
								}
								break;
								case 28:
								break;
								case 29:
								MediatorManager.Ins.OpenBuilding();
								break;
								case 30:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
								{
										MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
								}
								break;
								case 31:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
								{
										// Type 31 is gated by InstanceOpenPlayerLevel and clears
										// BattleData.IsLightingState before opening ArenaMediator;
										// its tip uses text 14, formatted with the required level.
										BattleData.Ins.IsLightingState = false;
										MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
								}
								else
								{
										MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(14, new object[]
										{
												Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel.ToString()
										}));
								}
								break;
								case 32:
								MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().Open();
								break;
								case 33:
								MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.atkState);
								break;
								default:
								// An unknown actType only writes a log line; the activity screen
								// has already been closed above.
								LogUtil.Log_chq("没有累计充值的这种跳转类型");
								break;
								}
								}
								}
								}
								
								/// <summary>
								/// index picks the %s3 value from param2, and index2 picks the %s2
								/// value from sortParam1, both split on ';'. For example, with
								/// param2 "a;b;c" and index 1, %s3 becomes "b".
								/// </summary>
								public void UpdateUI(ActTaskVo taskVo, int index, int index2 = 0)
								{
								DBOActVo _dboActivity = DBOActivityData.Ins.GetActivity(taskVo.activityId);
								// Returning here leaves curActTaskVo, the tip and the reward list
								// from any previous call unchanged.
								if (_dboActivity == null || _dboActivity.messageVo == null)
								{
								return;
								}
								this.curActTaskVo = taskVo;
								// Only the first description id is used to build the tip.
								List<int> desIDList = _dboActivity.messageVo.GetDesIDList();
								if (desIDList != null && desIDList.Count > 0)
								{
								int id = desIDList[0];
								ActivityDescribeConfigVo activityDescribeConfigVo = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(id);
								if (activityDescribeConfigVo != null)
								{
								string text = activityDescribeConfigVo.list_des;
								// For description id 3160 the requirement is an
								// InstanceMainTaskConfigVo id, and %s1 becomes that config's
								// chapter and name joined by "-"; if the config is missing, %s1
								// stays in the text. All other ids insert the requirement string
								// directly.
								if (desIDList[0] == 3160)
								{
								int configId = GameUtil.IntParse(this.curActTaskVo.rewardConfigVo.requirement);
								InstanceMainTaskConfigVo instanceMainTaskConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(configId);
								if (instanceMainTaskConfigVo != null)
								{
								text = text.Replace("%s1", instanceMainTaskConfigVo.chapter + "-" + instanceMainTaskConfigVo.name);
								}
								}
								else
								{
								text = text.Replace("%s1", this.curActTaskVo.rewardConfigVo.requirement);
								}
								// The %i marker only switches the gold icon sprite on or off; the
								// marker is then replaced by blank spaces, so the text keeps a
								// gap.
								if (text.Contains("%i"))
								{
								this.sp_gold_icon.SetActive(true);
								}
								else
								{
								this.sp_gold_icon.SetActive(false);
								}
								text = text.Replace("%i", "        ");
								if (_dboActivity.messageVo.param2 != null)
								{
								string[] array = _dboActivity.messageVo.param2.Split(new char[]
								{
								';'
								});
								// If index is past the end of param2, %s3 stays in the text
								// unchanged.
								if (array.Length > 0 && index < array.Length)
								{
								text = text.Replace("%s3", array[index]);
								}
								}
								// For these description ids, the sortParam1 entry at index2 is a
								// 1-based position in the ';'-separated list_txt. For example,
								// with sortParam1 "2;5" and index2 0, %s2 becomes the second
								// list_txt entry, array3[1].
								if (desIDList[0] == 3050 || desIDList[0] == 3060 || desIDList[0] == 3080 || desIDList[0] == 3090 || desIDList[0] == 3170 || desIDList[0] == 3180)
								{
								if (_dboActivity.messageVo.sortParam1 != null)
								{
								string[] array2 = _dboActivity.messageVo.sortParam1.Split(new char[]
								{
								';'
								});
								if (array2.Length > 0 && activityDescribeConfigVo.list_txt != null && activityDescribeConfigVo.list_txt.Length > 0)
								{
								string[] array3 = activityDescribeConfigVo.list_txt.Split(new char[]
								{
								';'
								});
								if (array3 != null && index2 < array2.Length && GameUtil.IntParse(array2[index2]) - 1 < array3.Length)
								{
								string text2 = array3[GameUtil.IntParse(array2[index2]) - 1];
								text = text.Replace("%s2", text2);
								}
								}
								}
								}
								else if (desIDList[0] == 3100)
								{
								// For description id 3100, the sortParam1 entry is a GemConfigVo
								// id, and %s2 becomes that gem's name.
								if (_dboActivity.messageVo.sortParam1 != null)
								{
								string[] array4 = _dboActivity.messageVo.sortParam1.Split(new char[]
								{
								';'
								});
								if (array4.Length > 0 && index2 < array4.Length)
								{
								GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(GameUtil.IntParse(array4[index2]));
								if (gemConfigVo != null)
								{
								text = text.Replace("%s2", gemConfigVo.gemname);
								}
								}
								}
								}
								else if (_dboActivity.messageVo.sortParam1 != null)
								{
								string[] array5 = _dboActivity.messageVo.sortParam1.Split(new char[]
								{
								';'
								});
								if (array5.Length > 0 && index2 < array5.Length)
								{
								// For actTypes 36 to 39, when the entry equals the requirement,
								// the whole "~[fbc500]%s2[-]" segment, tilde and colour markup
								// included, is removed instead of filled in. Other entries and
								// other types insert the entry as it stands.
								if (_dboActivity.messageVo.actType == 36 || _dboActivity.messageVo.actType == 37 || _dboActivity.messageVo.actType == 38 || _dboActivity.messageVo.actType == 39)
								{
								if (this.curActTaskVo.rewardConfigVo.requirement == array5[index2])
								{
								text = text.Replace("~[fbc500]%s2[-]", string.Empty);
								}
								else
								{
								text = text.Replace("%s2", array5[index2]);
								}
								}
								else
								{
								text = text.Replace("%s2", array5[index2]);
								}
								}
								}
								// Literal backslash-n sequences from the config are removed, not
								// turned into line breaks.
								this.lbl_tip.Text = text.Replace("\\n", string.Empty);
								}
								}
								// The reward list is rebuilt on every call. ids and nums are read
								// with the same index, so nums must be at least as long as ids. If
								// rewardConfigVo is null, the list stays empty.
								this.spl_coin_items.ClearItem();
								if (taskVo.rewardConfigVo != null)
								{
								for (int i = 0; i < taskVo.rewardConfigVo.ids.Length; i++)
								{
								ComponentItemView componentItemView = this.spl_coin_items.AddItem<ComponentItemView>();
								componentItemView.ShowItem(taskVo.rewardConfigVo.ids[i], taskVo.rewardConfigVo.nums[i], 1f, string.Empty, 0);
								// Each reward icon is scaled to 0.75 of its prefab size.
								componentItemView.panel.go.transform.localScale = UnityEngine.Vector3.one * 0.75f;
								}
								this.spl_coin_items.Reposition(true);
								}
								// Button and progress state are refreshed last, from the task's
								// message.
								this.UpdateUI(taskVo.messageVo);
								}
								
								/// <summary>
								/// Can also be called alone with new server state. It relies on
								/// curActTaskVo having been set by the other UpdateUI, and a null
								/// messageVo changes nothing.
								/// </summary>
								public void UpdateUI(TaskMessageVo messageVo)
								{
								if (messageVo == null)
								{
								return;
								}
								this.curActTaskVo.messageVo = messageVo;
								// States are checked in order: received (text 15, button off),
								// completed (text 16, button on), otherwise in progress, where the
								// actType decides.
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
								DBOActVo activity = DBOActivityData.Ins.GetActivity(this.curActTaskVo.activityId);
								if (activity != null && activity.messageVo != null)
								{
								this.lbl_btn_name.Text = Language.GetTextByLanguageId(17);
								// These rules mirror BtnClickGetReward: types that jump somewhere
								// are enabled, level-gated types only once the role has reached
								// the level, and types 14, 16, 28 and unknown types are disabled.
								// Types 14, 16 and 28 also change the label to text 18.
								switch (activity.messageVo.actType)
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
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel)
								{
										this.btn_task_state.SetEnable(true);
								}
								else
								{
										this.btn_task_state.SetEnable(false);
								}
								break;
								case 19:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
								{
										this.btn_task_state.SetEnable(true);
								}
								else
								{
										this.btn_task_state.SetEnable(false);
								}
								break;
								case 20:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
								{
										this.btn_task_state.SetEnable(true);
								}
								else
								{
										this.btn_task_state.SetEnable(false);
								}
								break;
								case 21:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel)
								{
										this.btn_task_state.SetEnable(true);
								}
								else
								{
										this.btn_task_state.SetEnable(false);
								}
								break;
								case 22:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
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
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel)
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
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
								{
										this.btn_task_state.SetEnable(true);
								}
								else
								{
										this.btn_task_state.SetEnable(false);
								}
								break;
								case 31:
								if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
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
								default:
								this.btn_task_state.SetEnable(false);
								LogUtil.Log_chq("没有累计充值的这种跳转类型");
								break;
								}
}
}
								// The progress target is the requirement parsed as an integer. For
								// arena activities only its last digit counts, so a requirement of
								// 23 gives a target of 3.
								int num = GameUtil.IntParse(this.curActTaskVo.rewardConfigVo.requirement);
								BaseActVo baseActVo = ActivityData.Ins.get(this.curActTaskVo.activityId);
								if (baseActVo.type == ActivityType.Arena)
								{
								num %= 10;
								}
								// Rank-type activities hide the progress label, but its text is
								// still set below.
								if (baseActVo.type == ActivityType.LevelRank || baseActVo.type == ActivityType.BattleEffectRank || baseActVo.type == ActivityType.BattleEffectUpRank || baseActVo.type == ActivityType.KillEnemyRank)
								{
								this.lbl_progress.SetActive(false);
								}
								else
								{
								this.lbl_progress.SetActive(true);
								}
								// Progress is capped at the target: with a target of 3, an achieve
								// of 5 shows "3/3" and an achieve of 2 shows "2/3".
								int num2 = messageVo.achieve;
								if (num2 < num)
								{
								this.lbl_progress.Text = num2 + "/" + num;
								}
								else
								{
								this.lbl_progress.Text = num + "/" + num;
								}
								}
}
