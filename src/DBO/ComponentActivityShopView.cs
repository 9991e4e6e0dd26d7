/// <summary>
/// Shows one task of a shop-style activity (price icon and amount, remaining count, and reward
/// items with a discount badge). On click, it checks that the player can pay and then asks the
/// server for the reward. UpdateUI(ActTaskVo) has to run first, because it stores curActTaskVo; the
/// click handler and UpdateUI(TaskMessageVo) do nothing while that field is null. The price travels
/// in the task's otherData as "itemId;amount", and both the display path and the click path act
/// only when splitting it on ';' gives exactly two parts.
/// </summary>
public class ComponentActivityShopView : BaseComponentView
{
    //任务状态
    public CButton btn_task_state;

    public CLabel lbl_btn_name;
    public CLabel lbl_name;
    public CLabel lbl_num;
    public CSprite sp_icon;
    public CLabel lbl_progress;
    public CGameObject go_item_pos;
    /// <summary>
    /// Set only by UpdateUI(ActTaskVo), and only when the activity exists and the task has a
    /// message; later calls that fail those checks leave the previous task here.
    /// </summary>
    private ActTaskVo curActTaskVo;

    public ComponentActivityShopView()
    {

    }

    #region override function
    protected override void GetCom()
    {
        // Each lookup key is the child's path prefixed with its control type; go_item_pos is used
        // without a cast because it is only a container for reward item views.
        btn_task_state = panel.GetCom("(Button)btn_task_state") as CButton;
        lbl_btn_name = panel.GetCom("(Label)lbl_btn_name") as CLabel;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_num = panel.GetCom("(Label)lbl_num") as CLabel;
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        go_item_pos = panel.GetCom("(GameObject)go_item_pos");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // Every click on the task button goes to BtnClickGetReward, which relies on the task
        // stored by UpdateUI.
        btn_task_state.SetClickDelegate(BtnClickGetReward);
    }

    public override void InitFontSettingKorea()
    {
        // Fixed font sizes used only by this override, one per label; lbl_num and lbl_progress
        // share a size.
        lbl_btn_name.FontSize = 24;
        lbl_name.FontSize = 18;
        lbl_num.FontSize = 16;
        lbl_progress.FontSize = 16;
    }
    #endregion

    #region UI Function
    /// <summary>
    /// Works in three stages: reject a task whose receiveProgress is 1, check the price against
    /// what the role owns, then either confirm and send SendReceiveAward or, for a
    /// GrainPrintingConfigVo price, compare against its cap and send directly. Every failed check
    /// ends the method with nothing sent.
    /// </summary>
    private void BtnClickGetReward(CButton resource)
    {
        if(curActTaskVo != null && curActTaskVo.messageVo != null)
        {
            // This branch only writes a log line; the player sees no tip and nothing is sent.
            if(curActTaskVo.messageVo.receiveProgress == 1)
            {
                //领取奖励次数上限 或者 购买上限
                LogUtil.Log_chq("购买次数到达上限");
            }
            else
            {
                if (curActTaskVo.messageVo != null && curActTaskVo.messageVo.otherData != null)
                {
                    //获取任务材料
                    string[] array = curActTaskVo.messageVo.otherData.Split(';');
                    // For example "1000002;500" gives array[0] = "1000002" as the price id and
                    // array[1] = "500" as the amount; a string without exactly one ';' is ignored.
                    if (array.Length == 2)
                    {
                        // A price id with an ItemConfigVo goes through the affordability checks
                        // below, and any other id falls to the else branch that handles
                        // GrainPrintingConfigVo.
                        ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(array[0]));
                        if (itemConfigVo != null)
                        {
                            string num = array[1];
                            RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                            if(roleVo != null)
                            {
                                #region 客户端播表判断
                                // Each of these ids is compared with a different RoleMessageVo
                                // field (gold, coin, exp, vipExp, food, marble, ironOre). For
                                // example, price id 1000002 with amount "500" and coin 300 shows
                                // tip 55 and returns before any request.
                                if (itemConfigVo.id == 1000001)
                                {
                                    if(GameUtil.IntParse(num) > roleVo.gold)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(54));
                                        return;
                                    }
                                }
                                else if (itemConfigVo.id == 1000002)
                                {
                                    if (GameUtil.IntParse(num) > roleVo.coin)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(55));
                                        return;
                                    }
                                }
                                else if (itemConfigVo.id == 1000006)
                                {
                                    if (GameUtil.IntParse(num) > roleVo.exp)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(56));
                                        return;
                                    }
                                }
                                else if (itemConfigVo.id == 1000008)
                                {
                                    if (GameUtil.IntParse(num) > roleVo.vipExp)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(57));
                                        return;
                                    }
                                }
                                else if (itemConfigVo.id == 1000003)
                                {
                                    if (GameUtil.IntParse(num) > roleVo.food)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(58));
                                        return;
                                    }
                                }
                                else if (itemConfigVo.id == 1000004)
                                {
                                    if (GameUtil.IntParse(num) > roleVo.marble)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(59));
                                        return;
                                    }
                                }
                                else if (itemConfigVo.id == 1000005)
                                {
                                    if (GameUtil.IntParse(num) > roleVo.ironOre)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(60));
                                        return;
                                    }
                                }
                                else
                                {
                                    // Any other id is checked against the bag count from ItemData;
                                    // when ItemData returns no entry or no message, no tip is
                                    // shown here and the flow continues to the confirmation.
                                    ItemVo itemVo = ItemData.Ins.GetItem(GameUtil.IntParse(array[0]));
                                    if (itemVo != null && itemVo.messageVo != null && GameUtil.IntParse(num) > itemVo.messageVo.itemNum)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(61, itemVo.configVo.name));
                                        return;
                                    }
                                }
                                #endregion

                                //获取奖励
                                string rewardText = string.Empty;
                                // Reward names are appended with no separator, and only
                                // ItemConfigVo and GrainPrintingConfigVo rewards add a name; other
                                // reward kinds add nothing to the question text.
                                for (int j = 0; j < curActTaskVo.rewardConfigVo.ids.Length; j++)
                                {
                                    BaseConfigVo itemVoConfig = IdSectionUtil.Ins.GetConfigVo(curActTaskVo.rewardConfigVo.ids[j]);
                                    if (itemVoConfig is ItemConfigVo)
                                    {
                                        ItemConfigVo itemConfig = ConfigManager.Ins.Get<ItemConfigVo>(curActTaskVo.rewardConfigVo.ids[j]);
                                        if(itemConfig != null)
                                        {
                                            rewardText += itemConfig.name;
                                        }
                                    }
                                    else if (itemVoConfig is GrainPrintingConfigVo)
                                    {
                                        GrainPrintingConfigVo grainPrintingConfigVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(curActTaskVo.rewardConfigVo.ids[j]);
                                        if(grainPrintingConfigVo != null)
                                        {
                                            rewardText += grainPrintingConfigVo.name;
                                        }
                                    }
                                }

                                // Builds the confirmation question from alternating white and
                                // yellow pieces: text 62, "name*amount" (for example "name*500"),
                                // text 30, the reward names, then "?".
                                string str2 = Const.GetColorString(Language.GetTextByLanguageId(62), Const.whiteTextColor) + Const.GetColorString(itemConfigVo.name + "*" + num, Const.yellowTextColor) + Const.GetColorString(Language.GetTextByLanguageId(30), Const.whiteTextColor) + Const.GetColorString(rewardText, Const.yellowTextColor)+ Const.GetColorString("?", Const.whiteTextColor);
                                // The first delegate runs the reward request and the second is an
                                // empty callback; the price id and parsed amount let the mediator
                                // do its own sufficiency check before the request is sent.
                                MediatorManager.Ins.CheckConsumeItemIsEnough(delegate
                                {
                                    ActivityData.Ins.SendReceiveAward(curActTaskVo.activityId, curActTaskVo.taskId);
                                }, itemConfigVo.id, GameUtil.IntParse(num), delegate
                                 {
                                 }, true, str2, Language.GetTextByLanguageId(63));
                            }
                        }
                        else
                        {
                            {
                                // Only a GrainPrintingConfigVo price is handled here; any other
                                // config kind, or an unknown id, makes the click do nothing.
                                BaseConfigVo configVo = IdSectionUtil.Ins.GetConfigVo(GameUtil.IntParse(array[0]));
                                if(configVo is GrainPrintingConfigVo)
                                {
                                    GrainPrintingConfigVo grainPrintingConfigVo = configVo as GrainPrintingConfigVo;
                                    // Here the second part is treated as a count and compared with
                                    // the config's maxquantity; for example 5 against a cap of 5
                                    // shows the limit tip, while 4 sends the request.
                                    int maxquantity = GameUtil.IntParse(array[1]);
                                    if(grainPrintingConfigVo != null && maxquantity >= grainPrintingConfigVo.maxquantity)
                                    {
                                        MediatorManager.Ins.OpenTipsMediator("该纹印数量已达上限");
                                    }
                                    else
                                    {
                                        ActivityData.Ins.SendReceiveAward(curActTaskVo.activityId, curActTaskVo.taskId);
                                    }
                                }
                            }                        
                        }
                    }                 
                }
            }
        }
    }

    /// <summary>
    /// Needs the task's activity to be known to DBOActivityData and the task to have a message;
    /// otherwise the whole view, including curActTaskVo, stays as it was.
    /// </summary>
    public void UpdateUI(ActTaskVo taskVo)
    {
        DBOActVo vo = DBOActivityData.Ins.GetActivity(taskVo.activityId);
        if(vo != null && taskVo.messageVo != null)
        {
            curActTaskVo = taskVo;
            // The button is disabled only for receiveProgress 1; any other value, including 0 or
            // 2, leaves it clickable.
            if(taskVo.messageVo.receiveProgress == 1)
            {
                btn_task_state.SetEnable(false);
            }
            else
            {
                btn_task_state.SetEnable(true);
            }

            if (taskVo.messageVo != null && taskVo.messageVo.otherData != null)
            {
                string[] array = taskVo.messageVo.otherData.Split(';');
                if (array.Length == 2)
                {
                    ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(array[0]));
                    if (itemConfigVo != null)
                    {
                        // The amount is shown exactly as received, unparsed; the icon changes only
                        // when the price id has an ItemConfigVo.
                        lbl_num.Text = array[1];
                        sp_icon.SetSpriteName(itemConfigVo.icon);
                    }
                }
            }

            lbl_progress.Text = Language.GetTextByLanguageId(23) + ":" + taskVo.messageVo.achieve + "/" + taskVo.messageVo.progress;
            // Clears earlier reward views so that repeated calls do not stack items.
            this.go_item_pos.ClearItem();

            if(taskVo.rewardConfigVo != null)
            {
                // ids and nums are parallel arrays read with the same index, so nums must be at
                // least as long as ids.
                for (int i = 0; i < taskVo.rewardConfigVo.ids.Length; i++)
                {
                    ComponentItemView item = this.go_item_pos.AddItem<ComponentItemView>();
                    item.ShowItem(taskVo.rewardConfigVo.ids[i], taskVo.rewardConfigVo.nums[i]);
                    item.panel.go.transform.localScale = UnityEngine.Vector3.one * 0.75f;
                    item.sp_discount.SetActive(true);
                    // Every reward gets the same discount text, built from the task-level
                    // discounts value in Chinese numerals followed by text 1157.
                    item.lbl_discount.Text = Language.NumToChinese(taskVo.rewardConfigVo.discounts) + Language.GetTextByLanguageId(1157);

                    // lbl_name is overwritten for each recognised reward, so with several rewards
                    // the name of the last recognised one is shown.
                    BaseConfigVo itemVoConfig = IdSectionUtil.Ins.GetConfigVo(taskVo.rewardConfigVo.ids[i]);

                    if(itemVoConfig is ItemConfigVo)
                    {
                        ItemConfigVo itemConfigVo = itemVoConfig as ItemConfigVo;
                        if (itemConfigVo != null)
                        {
                            lbl_name.Text = itemConfigVo.name;
                        }
                    }
                    else if(itemVoConfig is GemConfigVo)
                    {
                        GemConfigVo gemConfigVo = itemVoConfig as GemConfigVo;
                        if(gemConfigVo != null)
                        {
                            lbl_name.Text = gemConfigVo.gemname;
                        }
                    }
                    else if(itemVoConfig is EquipConfigVo)
                    {
                        EquipConfigVo equipConfigVo = itemVoConfig as EquipConfigVo;
                        if(equipConfigVo != null)
                        {
                            lbl_name.Text = equipConfigVo.name;
                        }
                    }
                    else if(itemVoConfig is LeaderConfigVo)
                    {
                        LeaderConfigVo leaderConfigVo = itemVoConfig as LeaderConfigVo;
                        if(leaderConfigVo != null)
                        {
                            lbl_name.Text = leaderConfigVo.name;
                        }
                    }
                    else if(itemVoConfig is FlagConfigVo)
                    {
                        FlagConfigVo flagConfigVo = itemVoConfig as FlagConfigVo;
                        if(flagConfigVo != null)
                        {
                            lbl_name.Text = flagConfigVo.name;
                        }
                    }
                    else if(itemVoConfig is GrainPrintingConfigVo)
                    {
                        GrainPrintingConfigVo grainPrintingConfigVo = itemVoConfig as GrainPrintingConfigVo;
                        if(grainPrintingConfigVo != null)
                        {
                            lbl_name.Text = grainPrintingConfigVo.name;
                        }
                    }
                }
            }

            // Reapplies the button state and replaces the progress text set above with the
            // remaining-count form.
            UpdateUI(taskVo.messageVo);
        }
    }

    /// <summary>
    /// Can be called on its own when only a task message changes; it reads the limit from the
    /// stored task but the achieved count from the argument.
    /// </summary>
    public void UpdateUI(TaskMessageVo messageVo)
    {
        if (curActTaskVo != null && curActTaskVo.messageVo != null)
        {
            if (messageVo.receiveProgress == 1)
            {
                btn_task_state.SetEnable(false);
            }
            else
            {
                btn_task_state.SetEnable(true);
            }

            // Remaining is progress minus achieve; for example progress 5 and achieve 2 show
            // "3/5".
            int num = (int)curActTaskVo.messageVo.progress;
            int achieveNum = messageVo.achieve;
            if (achieveNum < num)
            {
                lbl_progress.Text = (num - achieveNum).ToString() + "/" + num;
            }
            else
            {
                // Once achieve reaches or passes the limit, a coloured "0" is shown, so the text
                // never goes negative.
                lbl_progress.Text = Const.GetColorString("0", "dd3030") + "/" + num;
            }
        }
    }
    #endregion
}
