/*
 * Shows one seven-day activity task row: a description built from config text, a scroll list of
 * reward items, a progress label and one action button. The description's placeholders are filled
 * from the activity's server message. UpdateUI(taskVo, index, posIndex) fills the text and
 * rewards, stores the task in curActTaskVo, then calls the TaskMessageVo overload. That overload
 * sets the button caption, the enabled state and the progress from the task's server state. The
 * click handler reads the same curActTaskVo: it claims the reward when progress is 1, and
 * otherwise closes the seven-day window and opens the screen chosen by the task's jump type. The
 * enabled check and the click both use the jump type at the task's 1-based slot (taskId % 100) and
 * the same role-level thresholds, so the two switches must be changed together.
 */
using System;
using UnityEngine;

public class ComponentSevenDayUnLimitView : BaseComponentView
{
    public CButton btn_task_state;
    public CLabel lbl_btn_name;
    public CLabel lbl_progress;
    public CScrollPanel spl_coin_items;
    public CLabel lbl_tip;
    public CLabel lbl_num;
    public CSprite sp_gold_icon;

    /// <summary>
    /// Task currently shown. It is assigned only in UpdateUI(taskVo, ...), gets the latest server
    /// message from the TaskMessageVo overload, and is read by BtnClickGetReward to decide what a
    /// click does.
    /// </summary>
    InsActTaskVo curActTaskVo;


    protected override void GetCom()
    {
        // Each control is found by its type-prefixed path in the panel; the as-cast yields null if
        // the path or the type does not match.
        btn_task_state = panel.GetCom("(Button)btn_task_state") as CButton;
        lbl_btn_name = panel.GetCom("(Label)lbl_btn_name") as CLabel;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        spl_coin_items = panel.GetCom("(ScrollPanel)spl_coin_items") as CScrollPanel;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
        lbl_num = panel.GetCom("(Label)lbl_num") as CLabel;
        sp_gold_icon = panel.GetCom("(Sprite)sp_gold_icon") as CSprite;
    }
    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // btn_task_state must already be assigned when this runs; GetCom is the only method in
        // this class that sets it.
        btn_task_state.SetClickDelegate(BtnClickGetReward);
    }

    public override void InitFontSettingKorea()
    {
        lbl_btn_name.FontSize = 24;
        lbl_progress.FontSize = 18;
        lbl_tip.FontSize = 16;
        lbl_num.FontSize = 16;
        // Places the gold sprite at x = 78 inside its parent for this font setting.
        sp_gold_icon.tf.localPosition = new Vector3(78, 0, 0);
    }

    void BtnClickGetReward(CButton resource)
    {
        // With no server state for the task yet, a click does nothing.
        if (curActTaskVo.messageVo == null)
        {
            return;
        }
        // receiveProgress 1 means the reward was already claimed, so the click only logs.
        if (curActTaskVo.messageVo.receiveProgress == 1)
        {
            LogUtil.Log_chq("已经领取");
        }
        else
        {
            if (curActTaskVo.messageVo.progress == 1)
            {
                // progress 1 means the task is complete and unclaimed, so the claim request is
                // sent with the task's activity id and task id.
                ActivityData.Ins.SendReceiveAward(curActTaskVo.activityId, curActTaskVo.taskId);
            }
            else
            {
                // The task is not complete, so the jump type is looked up from the stored entry
                // for the day and tab currently selected in the seven-day data.
                CurSevenDayMessageVo curSevenDayMessageVo = SevenDayActivityData.Ins.curSevenDayMessageVo;
                if (curSevenDayMessageVo != null)
                {
                    int day = curSevenDayMessageVo.curDay;
                    int tab = curSevenDayMessageVo.curTab;

                    // Each level of the nested day → tab → task map is checked before it is
                    // indexed, because indexing a missing key would throw.
                    if (SevenDayActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(day) &&
                        SevenDayActivityData.Ins.dicInsTaskItem_Vo[day].ContainsKey(tab) &&
                        SevenDayActivityData.Ins.dicInsTaskItem_Vo[day][tab].ContainsKey(curActTaskVo.taskId) &&
                        SevenDayActivityData.Ins.dicInsTaskItem_Vo[day][tab][curActTaskVo.taskId].insideConfigVo != null
                        )
                    {
                        // The slot is the last two digits of the task id and is 1-based: task
                        // 342305 gives 5 and reads detail1List[4]. A slot of 0, or one past the
                        // end of the list, skips the jump.
                        int index = SevenDayActivityData.Ins.GetTaskIndexByTaskID(curActTaskVo.taskId);
                        var detail1List = SevenDayActivityData.Ins.dicInsTaskItem_Vo[day][tab][curActTaskVo.taskId].insideConfigVo.GetDetail1List();
                        if (detail1List.Count >= index && index > 0)
                        {
                            // The seven-day window is closed before the switch, so it also closes
                            // for jump types that open nothing here (14, 16, 28 and unknown
                            // values).
                            MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().Close(null);
                            switch (GameUtil.IntParse(detail1List[index - 1]))
                            {
                                case 1:
                                    MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();

                                    break;
                                case 2:
                                    MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
                                    break;
                                case 14:
                                    break;
                                case 16:// 走跳转的充值界面
                                    break;
                                case 17:// 像将领
                                    MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                                    break;
                                case 18:// 谋策栋阁
                                    // Level-gated jumps open their screen only when a role exists
                                    // and its level reaches the matching CurConfigManager
                                    // threshold; otherwise language text 13 is shown as a tip.
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel)
                                    {
                                        MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
                                    }
                                    else
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
                                    }
                                    break;
                                case 19:// 合成红色装备
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
                                    {
                                        MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
                                    }
                                    else
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
                                    }
                                    break;
                                case 20:// 新增装备，穿戴装备，强化装备
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
                                    {
                                        MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
                                    }
                                    else
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
                                    }
                                    break;
                                case 21:// 升级武将
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel)
                                    {
                                        // This case sets up the general team mediator through
                                        // SetCurEFunctionType(false) instead of calling Open.
                                        MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().SetCurEFunctionType(false);
                                    }
                                    else
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
                                    }
                                    break;
                                case 22:// 镶嵌宝石
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
                                    {
                                        MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
                                    }
                                    else
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
                                    }
                                    break;
                                case 26:// 巡礼
                                    MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.atkState);
                                    break;
                                case 27:// 远征
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel)
                                    {
                                        MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Open();
                                    }
                                    else
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
                                    }
                                    break;
                                case 28:// 通关副本
                                    break;
                                case 29:// 进行阅历
                                    MediatorManager.Ins.OpenBuilding();
                                    break;
                                case 30:// 挑战副本
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
                                    {
                                        MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                                    }
                                    else
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(13));
                                    }
                                    break;
                                case 31:// 进行比武
                                    if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
                                    {
                                        // The battle flag IsLightingState is cleared before the
                                        // arena opens.
                                        BattleData.Ins.IsLightingState = false;
                                        MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
                                    }
                                    else
                                    {
                                        // Unlike the other gated cases, this tip uses language
                                        // text 14 and passes the required level in as a string.
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(14, Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel.ToString()));
                                    }
                                    break;
                                case 32:// 祭祀
                                    MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().Open();
                                    break;
                                case 33:// 升级锻造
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
    /// <summary>
    /// index picks this task's slot in the ';'-separated lists: description ids, requirement,
    /// param1, param2, reward and number. posIndex picks the sortParam1 entry, which follows the
    /// task's position in the sorted list rather than its slot.
    /// </summary>
    public void UpdateUI(InsActTaskVo taskVo, int index, int posIndex = 0)
    {
        InsideActVo insideActVo = InsideActivityData.Ins.GetActivity(taskVo.activityId);
        // If the activity, its server message or the task's config is missing, nothing is drawn
        // and curActTaskVo keeps its previous task.
        if (insideActVo != null &&
            insideActVo.messageVo != null &&
            taskVo.insideConfigVo != null)
        {
            curActTaskVo = taskVo;

            var desIdList = taskVo.insideConfigVo.GetDesIDList();
            // The description id list needs an entry at index; otherwise lbl_tip keeps whatever it
            // showed before.
            if (desIdList != null && desIdList.Count > index)
            {
                int desId = desIdList[index];
                var activityDescribeConfigVo = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(desId);
                if (activityDescribeConfigVo != null)
                {
                    string itemDes = activityDescribeConfigVo.list_des;

                    // For description id 3160 the requirement entry is an InstanceMainTaskConfigVo
                    // id, and %s1 becomes that config's chapter and name joined by '-'. An id with
                    // no config leaves %s1 in the text.
                    if (desIdList[index] == 3160)
                    {
                        if (insideActVo.messageVo.requirement.Split(';').Length > index)
                        {
                            int itemReq = GameUtil.IntParse(insideActVo.messageVo.requirement.Split(';')[index]);
                            InstanceMainTaskConfigVo instanceMainTaskConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(itemReq);
                            if (instanceMainTaskConfigVo != null)
                            {
                                itemDes = itemDes.Replace("%s1", instanceMainTaskConfigVo.chapter + "-" + instanceMainTaskConfigVo.name);
                            }
                        }
                    }
                    else
                    {
                        // For any other description the raw requirement entry replaces %s1; for
                        // example, requirement "10;30" with index 1 inserts "30".
                        if (insideActVo.messageVo.requirement.Split(';').Length > index)
                        {
                            string itemReq = insideActVo.messageVo.requirement.Split(';')[index];
                            itemDes = itemDes.Replace("%s1", itemReq);
                        }
                    }


                    // %i表示金额， %s1表示请求数量
                    if (itemDes.Contains("%i"))
                    {
                        // The gold icon shows only for descriptions that contain %i. The check
                        // runs before the replace below removes the placeholder.
                        sp_gold_icon.SetActive(true);
                    }
                    else
                    {
                        sp_gold_icon.SetActive(false);
                    }
                    // %i becomes eight spaces, which leaves a gap in the label text instead of a
                    // value.
                    itemDes = itemDes.Replace("%i", "        ");
                    // %s3 takes the param2 entry at index, when param2 has one.
                    if (insideActVo.messageVo.param2 != null)
                    {
                        string[] list = insideActVo.messageVo.param2.Split(';');
                        if (list.Length > 0 && index < list.Length)
                        {
                            itemDes = itemDes.Replace("%s3", list[index]);
                        }
                    }


                    // For these description ids the param1 entry is a 1-based position in the
                    // ';'-separated list_txt. For example, param1 "1;3" with index 1 reads entry 3
                    // (tempList[2]). Values below 1 or past the list leave %s2 unreplaced.
                    if (desIdList[index] == 3050 || desIdList[index] == 3060 || desIdList[index] == 3080 || desIdList[index] == 3090 || desIdList[index] == 3170 || desIdList[index] == 3180)// 把param 替换成武将的名字
                    {
                        if (insideActVo.messageVo.param1 != null)
                        {
                            string[] list1 = insideActVo.messageVo.param1.Split(';');
                            if (list1.Length > 0 && activityDescribeConfigVo.list_txt != null && activityDescribeConfigVo.list_txt.Length > 0)
                            {
                                string[] tempList = activityDescribeConfigVo.list_txt.Split(';');
                                if (tempList != null && index < list1.Length && (GameUtil.IntParse(list1[index]) - 1) < tempList.Length && (GameUtil.IntParse(list1[index]) - 1) >= 0)
                                {
                                    string generalName = tempList[GameUtil.IntParse(list1[index]) - 1];
                                    itemDes = itemDes.Replace("%s2", generalName);
                                }
                            }
                        }

                    }
                    else if (desIdList[index] == 3100)// 把param 替换成GemConfigVo 对应gemname
                    {
                        // For description 3100 the sortParam1 entry at posIndex is a GemConfigVo
                        // id, and that gem's gemname fills %s2.
                        if (insideActVo.messageVo.sortParam1 != null)
                        {
                            string[] list1 = insideActVo.messageVo.sortParam1.Split(';');
                            if (list1.Length > 0 && posIndex < list1.Length)
                            {
                                GemConfigVo paramsGemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(GameUtil.IntParse(list1[posIndex]));
                                if (paramsGemConfigVo != null)
                                {
                                    itemDes = itemDes.Replace("%s2", paramsGemConfigVo.gemname);
                                }
                            }
                        }
                    }
                    else// 把param 替换成数字
                    {
                        // In every other case the sortParam1 entry at posIndex is inserted as it
                        // stands.
                        if (insideActVo.messageVo.sortParam1 != null)
                        {
                            string[] param = insideActVo.messageVo.sortParam1.Split(';');
                            if (param.Length > 0 && posIndex < param.Length)
                            {
                                itemDes = itemDes.Replace("%s2", param[posIndex]);
                            }
                        }
                    }



                    lbl_tip.Text = itemDes;
                }
            }

            // The list is cleared before the checks below run, so mismatched reward data leaves it
            // empty instead of showing the previous task's items.
            spl_coin_items.ClearItem();

            // reward and number hold one ';' entry per task slot, and each entry is a '|' list of
            // item ids or counts. For example, reward "101|102;201" and number "5|10;1" with index
            // 0 give item 101 × 5 and item 102 × 10.
            string[] rewardList = taskVo.insideConfigVo.reward.Split(';');
            string[] numberList = taskVo.insideConfigVo.number.Split(';');

            // Both lists must have the same number of slots, including one at index, and within
            // that slot the id and count lists must match in length; otherwise no rewards are
            // shown.
            if (rewardList.Length == numberList.Length && rewardList.Length > index)// 拆分奖励，进行奖励赋值
            {

                string[] itemList = rewardList[index].Split('|');
                string[] itemNumberList = numberList[index].Split('|');

                if (itemNumberList.Length == itemList.Length)
                {
                    for (int i = 0; i < itemList.Length; i++)
                    {
                        int id = GameUtil.IntParse(itemList[i]);
                        int num = GameUtil.IntParse(itemNumberList[i]);
                        var item = spl_coin_items.AddItem<ComponentItemView>();
                        item.ShowItem(id, num, 1f, string.Empty, 0);
                        // Each item is drawn at three quarters of its normal size.
                        item.panel.go.transform.localScale = Vector3.one * 0.75f;
                    }
                    // Layout runs once, after every item has been added.
                    spl_coin_items.Reposition(true);
                }
            }

            // Passes on the task's own server message. When that message is null, the button and
            // the progress label keep their previous state.
            UpdateUI(taskVo.messageVo);
        }
    }

    /// <summary>
    /// Sets the button caption and enabled state, then the progress label, from a task's server
    /// message. The message is stored in curActTaskVo so that later clicks see it. Nothing changes
    /// when messageVo is null.
    /// </summary>
    public void UpdateUI(TaskMessageVo messageVo)
    {
        if (messageVo != null)
        {
            // curActTaskVo must already have been set by the other overload, or this assignment
            // fails.
            curActTaskVo.messageVo = messageVo;

            // receiveProgress 1 (claimed) takes priority over progress: the button gets caption 15
            // and is disabled.
            if (messageVo.receiveProgress == 1)
            {
                lbl_btn_name.Text = Language.GetTextByLanguageId(15);
                btn_task_state.SetEnable(false);
            }
            else
            {
                // Complete but unclaimed: caption 16, and the button is enabled so a click claims
                // the reward.
                if (messageVo.progress == 1)
                {
                    lbl_btn_name.Text = Language.GetTextByLanguageId(16);
                    btn_task_state.SetEnable(true);
                }
                else
                {
                    InsideActVo insideActVo = InsideActivityData.Ins.GetActivity(curActTaskVo.activityId);
                    if (insideActVo != null &&
                        insideActVo.messageVo != null)
                    {
                        // Not complete: caption 17 by default, then the jump type decides whether
                        // the button can take the player anywhere.
                        lbl_btn_name.Text = Language.GetTextByLanguageId(17);
                        // tabId is taskId / 100 (342305 → 3423), which is the key of this tab's
                        // dicActs entry; index is the 1-based slot in that entry's details1 list.
                        int tabId = SevenDayActivityData.Ins.GetConfigIDByTaskID(messageVo.taskId);
                        int index = SevenDayActivityData.Ins.GetTaskIndexByTaskID(messageVo.taskId);
                        if (insideActVo.messageVo.dicActs.ContainsKey(tabId))
                        {
                            var detailsList = insideActVo.messageVo.dicActs[tabId].details1.Split(';');
                            if (detailsList.Length >= index && index > 0)
                            {
                                // These states mirror BtnClickGetReward. Types that open a screen
                                // there are enabled, and the level-gated ones only at the same
                                // thresholds. Types 14, 16 and 28 open nothing there, so here they
                                // are disabled with caption 18.
                                switch (GameUtil.IntParse(detailsList[index - 1]))
                                {
                                    case 1:
                                        btn_task_state.SetEnable(true);
                                        break;
                                    case 2:
                                        btn_task_state.SetEnable(true);
                                        break;
                                    case 14:
                                        btn_task_state.SetEnable(false);
                                        lbl_btn_name.Text = Language.GetTextByLanguageId(18);
                                        break;
                                    case 16:// 走跳转的充值界面
                                        btn_task_state.SetEnable(false);
                                        lbl_btn_name.Text = Language.GetTextByLanguageId(18);
                                        break;
                                    case 17:// 像将领
                                        btn_task_state.SetEnable(true);
                                        break;
                                    case 18:// 谋策栋阁
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 19:// 合成红色装备
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 20:// 新增装备，穿戴装备，强化装备
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 21:// 升级武将
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 22:// 镶嵌宝石
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 26:// 巡礼
                                        btn_task_state.SetEnable(true);
                                        break;
                                    case 27:// 远征
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 28:// 通关副本
                                        btn_task_state.SetEnable(false);
                                        lbl_btn_name.Text = Language.GetTextByLanguageId(18);
                                        break;
                                    case 29:// 进行阅历
                                        btn_task_state.SetEnable(true);
                                        break;
                                    case 30:// 挑战副本
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 31:// 进行比武
                                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel)
                                        {
                                            btn_task_state.SetEnable(true);
                                        }
                                        else
                                        {
                                            btn_task_state.SetEnable(false);
                                        }
                                        break;
                                    case 32:// 祭祀
                                        btn_task_state.SetEnable(true);
                                        break;
                                    case 33:// 升级锻造
                                        btn_task_state.SetEnable(true);
                                        break;
                                    // An unknown jump type disables the button.
                                    default:
                                        btn_task_state.SetEnable(false);
                                        LogUtil.Log_chq("没有累计充值的这种跳转类型");
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            // 更新进度显示
            InsideActVo insideActVo1 = InsideActivityData.Ins.GetActivity(curActTaskVo.activityId);
            if (insideActVo1 != null &&
                insideActVo1.messageVo != null)
            {
                // The target is the activity's requirement entry at the task's 1-based slot minus
                // one.
                int index = SevenDayActivityData.Ins.GetTaskIndexByTaskID(messageVo.taskId);
                string[] requirementList = insideActVo1.messageVo.requirement.Split(';');
                if (index >= 1 && requirementList.Length > index - 1)
                {
                    int progressItemValue = GameUtil.IntParse(requirementList[index - 1]);
                    int progressTabId = SevenDayActivityData.Ins.GetConfigIDByTaskID(messageVo.taskId);
                    if (insideActVo1.messageVo.dicActs.ContainsKey(progressTabId))
                    {
                        string detailsItem = insideActVo1.messageVo.dicActs[progressTabId].details1;
                        if (detailsItem.Split(';').Length > index - 1)
                        {
                            int detailsItemValue = GameUtil.IntParse(detailsItem.Split(';')[index - 1]);
                            // A jump type of 0 leaves the progress label unchanged.
                            if (detailsItemValue != 0)
                            {
                                if (detailsItemValue == 31)
                                {
                                    // For jump type 31, only the last decimal digit of the
                                    // requirement is the target; for example, 1205 → 5.
                                    progressItemValue = progressItemValue % 10;
                                }
                                int currentNum = messageVo.achieve;
                                // The achieved count is capped at the target for display: with
                                // target 5, achieve 7 shows "5/5" and achieve 2 shows "2/5".
                                if (currentNum < progressItemValue)
                                {
                                    lbl_progress.Text = currentNum.ToString() + "/" + progressItemValue;
                                }
                                else
                                {
                                    lbl_progress.Text = progressItemValue.ToString() + "/" + progressItemValue;
                                }
                            }
                        }
                    }
                }
            }

            // This runs last, so it overrides every state set above. When the selected day is
            // later than the server day in curSevenDayDay, the button is disabled; the check is
            // skipped while curSevenDayDay is 0.
            if (SevenDayActivityData.Ins.curSevenDayMessageVo != null &&
               SevenDayActivityData.Ins.curSevenDayDay != 0 &&
               SevenDayActivityData.Ins.curSevenDayMessageVo.curDay > SevenDayActivityData.Ins.curSevenDayDay)
            {
                btn_task_state.SetEnable(false);
            }
        }
    }
}
