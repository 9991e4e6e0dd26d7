/*
 * Drives a tabbed panel in which each tab is one flag reward track, and the detail area takes one
 * of three layouts chosen by the tab config's help value: 1 shows a scrolling task list plus a
 * special reward, 2 shows a single item-cost unlock, and 3 shows a single recharge task with a VIP
 * progress count. Init wires the buttons, starts the four flag effects and rebinds the model
 * texture whenever it changes. FirstOpen builds the tab list and subscribes to task updates.
 * Selecting a tab updates the shared curArmyFlagMessageVo first, and the detail refresh then reads
 * from it. Task updates redraw only widgets of the visible tab, and they redraw the affected tab's
 * red point.
 */
using UnityEngine;
using System.Collections.Generic;
public class ArmyFlagActivityMediator : BaseMediator
{
    private CButton btn_close;

    private CLabel lbl_title;

    private CScrollPanel spl_activity_tab;

    private CGameObject go_itemType;
    private CScrollPanel spl_accumulate_items;

    private CGameObject go_tipType;
    private CSprite sp_curAttact_icon;
    private CLabel lbl_curAttact_num;
    private CSprite sp_curDef_icon;
    private CLabel lbl_curDef_num;
    private CSprite sp_curHp_icon;
    private CLabel lbl_curHp_num;
    private CLabel lbl_attribute;

    private CLabel lbl_consume_num;
    private CLabel lbl_vip_num;
    private CSprite sp_icon;
    private CButton btn_get;
    private CLabel lbl_get;

    private CSprite sp_content_tip2_icon;
    private CLabel lbl_content2_num;
    private CSprite sp_content_tip3_icon;
    private CLabel lbl_content3_num;
    private CSprite sp_flagIcon_tip;

    private CButton btn_specialTask_state;
    private CLabel lbl_specialBtn_name;
    private CLabel lbl_special_tip;
    private CLabel lbl_progress;
    private CSprite sp_item_icon;

    private CTexture tx_flag_image;

    /// <summary>
    /// Each anchor hosts one of the four effects started in Init; RefreshEffectShow keeps at most
    /// one anchor active at a time.
    /// </summary>
    private CGameObject go_effect_xw_pos;
    private CGameObject go_effect_bh_pos;
    private CGameObject go_effect_ql_pos;
    private CGameObject go_effect_zq_pos;
    /// <summary>
    /// Holds the extra task of a help 1 tab. It is set only when that task's flag config is found,
    /// and it is not cleared when the tab changes. The special reward button and the update
    /// callback read it, the callback to match task ids.
    /// </summary>
    private InsActTaskVo curSpecialActTaskVo;

    public override void LoadWin()
    {
        // Every lookup in GetCom depends on the object names inside this prefab.
        LoadWinPrefab("panel/slg/activity/ins_activity/army_flag/panel_army_flag_activity");
    }
    protected override void GetCom()
    {
        // Each key has the form "(Type)name". The as cast yields null if the component has another
        // type, and the first later use of that field would then throw.
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        spl_activity_tab = panel.GetCom("(ScrollPanel)spl_activity_tab") as CScrollPanel;
        go_itemType = panel.GetCom("(GameObject)go_itemType");

        spl_accumulate_items = panel.GetCom("(ScrollPanel)spl_accumulate_items") as CScrollPanel;

        go_tipType = panel.GetCom("(GameObject)go_tipType");
        sp_curAttact_icon = panel.GetCom("(Sprite)sp_curAttact_icon") as CSprite;
        lbl_curAttact_num = panel.GetCom("(Label)lbl_curAttact_num") as CLabel;
        sp_curDef_icon = panel.GetCom("(Sprite)sp_curDef_icon") as CSprite;
        lbl_curDef_num = panel.GetCom("(Label)lbl_curDef_num") as CLabel;
        sp_curHp_icon = panel.GetCom("(Sprite)sp_curHp_icon") as CSprite;
        lbl_curHp_num = panel.GetCom("(Label)lbl_curHp_num") as CLabel;
        lbl_attribute = panel.GetCom("(Label)lbl_attribute") as CLabel;
        lbl_consume_num = panel.GetCom("(Label)lbl_consume_num") as CLabel;
        lbl_vip_num = panel.GetCom("(Label)lbl_vip_num") as CLabel;
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        btn_get = panel.GetCom("(Button)btn_get") as CButton;
        lbl_get = panel.GetCom("(Label)lbl_get") as CLabel;

        sp_content_tip2_icon = panel.GetCom("(Sprite)sp_content_tip2_icon") as CSprite;
        lbl_content2_num = panel.GetCom("(Label)lbl_content2_num") as CLabel;
        sp_content_tip3_icon = panel.GetCom("(Sprite)sp_content_tip3_icon") as CSprite;
        lbl_content3_num = panel.GetCom("(Label)lbl_content3_num") as CLabel;
        sp_flagIcon_tip = panel.GetCom("(Sprite)sp_flagIcon_tip") as CSprite; 
        btn_specialTask_state = panel.GetCom("(Button)btn_specialTask_state")as CButton;
        lbl_specialBtn_name = panel.GetCom("(Label)lbl_specialBtn_name") as CLabel;
        lbl_special_tip = panel.GetCom("(Label)lbl_special_tip") as CLabel;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;

        tx_flag_image = panel.GetCom("(Texture)tx_flag_image") as CTexture;
        // Shows the display manager's render texture, where the models from CreateFlag are drawn;
        // UpdateRenderTexture repeats this binding when that texture is replaced.
        tx_flag_image.uiTexture.mainTexture = Singleton<DisplayManager>.Ins.renderTexture;

        go_effect_xw_pos = panel.GetCom("(GameObject)go_effect_xw_pos");
        go_effect_bh_pos = panel.GetCom("(GameObject)go_effect_bh_pos");
        go_effect_ql_pos = panel.GetCom("(GameObject)go_effect_ql_pos");
        go_effect_zq_pos = panel.GetCom("(GameObject)go_effect_zq_pos");
    }
    protected override void Init()
    {
        // GetCom must run first, because the delegates and effect anchors below use the fields it
        // fills.
        GetCom();
        // The argument of SetFix is passed as it stands.
        SetFix(66);
        btn_close.SetClickDelegate(Close);
        btn_specialTask_state.SetClickDelegate(BtnClickGetReward);
        btn_get.SetClickDelegate(BtnClickGet);

        // All four effects start at once under their own anchors. Switching flags only toggles the
        // anchors, so the effects are never restarted.
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_xuanwuqi", go_effect_xw_pos.tf, btn_close.GetWidget());
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_baihuqi", go_effect_bh_pos.tf, btn_close.GetWidget());
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_qinglongqi", go_effect_ql_pos.tf, btn_close.GetWidget());
        Singleton<EffectManager>.Ins.PlayUiEffect("ui_zhuqueqi", go_effect_zq_pos.tf, btn_close.GetWidget());

        // Keeps tx_flag_image pointing at the current render texture whenever the display manager
        // swaps it.
        Singleton<DisplayManager>.Ins.renderTextureChangeDelegate += UpdateRenderTexture;
    }
    protected override void FirstOpen()
    {
        // InitUI resets curTabId and builds the tab list before the task-update subscription below
        // takes effect.
        InitUI();
        ArmyFlagActivityData.Ins.UpdateArmyFlagActivityItemDelegate += UpdateArmyFlagActivityItem;
    }
    public override void Update(float deltaTime)
    {
        // Each frame, once initialised and while the panel is open, this asks the display manager
        // to show the CreatePlayer display type again.
        if (!isInit)
            return;
        if (!IsOpen)
            return;
        Singleton<DisplayManager>.Ins.Show2(EDisplayPanelType.CreatePlayer);
    }
    public override void Open()
    {
        base.Open();
        // Redraws the details from the tab already stored in curArmyFlagMessageVo, without
        // changing the selection.
        RefreshCurSelectListItemUI();
    }
    public override void InitFontSettingKorea()
    {
        // Overrides the claim-button font size for the Korean font setting only.
        lbl_get.FontSize = 18;
    }

    //----------打开指定类型的军旗-------------
    public void OpenUIByFlagType(FlagType flagType)
    {
        // Open draws the stored tab first, and the matching tab id is then selected: tortoise is
        // 1, bird is 2, tiger is 3 and dragon is 4. For example, BirdType calls RefreshPanelUI(2).
        // Any other type only logs an error, so the tab drawn by Open stays on screen.
        Open();
        if(flagType == FlagType.TortoiseType)
        {
            RefreshPanelUI(1);
        }
        else if (flagType == FlagType.BirdType)
        {
            RefreshPanelUI(2);
        }
        else if (flagType == FlagType.TigerType)
        {
            RefreshPanelUI(3);
        }
        else if (FlagType.DragonType == flagType)
        {
            RefreshPanelUI(4);
        }
        else
        {
            LogUtil.LogError_sys("没有该类型的军旗类型:"+ flagType);
        }
    }
    //---------触发条件满足的时候领取---------
    private void BtnClickGetReward(CButton resource)
    {
        // Ignores clicks until UpdateSpecialRewardItem has stored a special task together with its
        // message.
        if (curSpecialActTaskVo == null||curSpecialActTaskVo.messageVo == null)
            return;
        // A receiveProgress of 1 stops here with a log entry only. Otherwise a progress of 1 sends
        // the claim for this activity and task, and any other progress shows tip text 25.
        if(curSpecialActTaskVo.messageVo.receiveProgress == 1)
        {
            LogUtil.Log_chq("已经领取");
            return;
        }
        if (curSpecialActTaskVo.messageVo.progress == 1)
        {
            //领取奖励
            ActivityData.Ins.SendReceiveAward(curSpecialActTaskVo.activityId, curSpecialActTaskVo.taskId);
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(25));
        }
    }
    //---------任务点击领取奖励---------
    private void BtnClickGet(CButton resource)
    {
        // Acts only when the current tab holds exactly one task. Tabs with help 1 fall through
        // every branch, so this button does nothing for them.
        CurSelectArmyFlagMessageVo messageVo = ArmyFlagActivityData.Ins.curArmyFlagMessageVo;
        if(messageVo != null)
        {
            if (messageVo.curInsActTaskVoList.Count == 1)
            {
                Act_insideMessageVo configVo = ArmyFlagActivityData.Ins.GetInsideConfigVoID(messageVo.curTab);
                if (configVo != null)
                {
                    if (configVo.details1 != null)
                    {
                        //解扣(消耗材料)
                        if (configVo.help == 2)
                        {
                            // For help 2, otherData is read as two ';'-separated parts. The second
                            // part is both the number shown in the tip and the gold amount
                            // checked: with otherData "1001;500", 500 replaces %s and 500 gold is
                            // required. A split giving any count other than two does nothing.
                            InsActTaskVo taskVo = messageVo.curInsActTaskVoList[0];
                            if(taskVo != null&&taskVo.messageVo != null)
                            {
                                //已经领取
                                if (taskVo.messageVo.receiveProgress == 1)
                                {
                                    MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(26));
                                }
                                else
                                {
                                    //没有领取
                                    if (taskVo.messageVo != null&&taskVo.messageVo.otherData!=null)
                                    {
                                        string[] strArray = taskVo.messageVo.otherData.Split(';');
                                        if (strArray.Length == 2)
                                        {
                                            string tipStr = string.Empty;
                                            TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(302);
                                            if (tipsConfigVo != null)
                                            {
                                                tipStr = tipsConfigVo.text.Replace("%s", strArray[1]);
                                            }
                                            else
                                            {
                                                // When tips config 302 is missing, an error is
                                                // logged and the confirmation goes ahead with an
                                                // empty tip string.
                                                LogUtil.LogError_sys("tips.csv 缺少id为302的项");
                                            }
                                            // The claim is sent only from inside this callback,
                                            // which the consume check runs. The amount is parsed
                                            // again from otherData, giving the same value as
                                            // strArray[1].
                                            MediatorManager.Ins.CheckConsumeItemIsEnough(() => {
                                                //解扣(检查材料是否足够)
                                                ActivityData.Ins.SendReceiveAward(taskVo.activityId, taskVo.taskId);
                                            }, Const.ITEM_GOLD, GameUtil.IntParse(taskVo.messageVo.otherData.Split(';')[1]), tipStr, Language.GetTextByLanguageId(1116), true, 1, true);
                                        }
                                    }
                                }
                                
                            }
                        }
                        //充值
                        else if (configVo.help == 3)
                        {
                            // For help 3, an already-claimed task is only logged. A met condition
                            // (progress 1) sends the claim. Otherwise the panel closes and the
                            // recharge panel opens.
                            InsActTaskVo taskVo = messageVo.curInsActTaskVoList[0];
                            if (taskVo != null && taskVo.messageVo != null)
                            {
                                if (taskVo.messageVo.receiveProgress == 1)
                                {
                                    LogUtil.Log_chq("已经领取");
                                }
                                else
                                {
                                    if (taskVo.messageVo.progress == 1)
                                    {
                                        ActivityData.Ins.SendReceiveAward(taskVo.activityId, taskVo.taskId);
                                    }
                                    else
                                    {
                                        // This panel closes before the recharge panel is opened.
                                        Close();
                                        MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
    }
    private void InitUI()
    {
        // The title is written only when the activity, its message and its inside message all
        // exist; otherwise the prefab's text stays.
        InsideActVo insideActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
        if (insideActVo != null&&insideActVo.messageVo!= null&& insideActVo.messageVo.curActInsideMessageVo != null)
        {
            //标题
            lbl_title.Text = insideActVo.messageVo.name;
        }
        // Resetting curTabId to 0 makes RefreshTabListUI in CreateTabListUI see a change. It also
        // sends RefreshSelectTabUI down its no-previous-highlight path.
        curTabId = 0;
        //初始化左侧tab列表
        CurSelectArmyFlagMessageVo messageVo = ArmyFlagActivityData.Ins.curArmyFlagMessageVo;
        if (messageVo != null)
        {
            CreateTabListUI(messageVo.curTab);
        }
    }
    public int curTabId;
    /// <summary>
    /// This is the public way to switch tabs: it selects the tab, then rebuilds the detail area
    /// from the updated shared message.
    /// </summary>
    public void RefreshPanelUI(int tab)
    {
        RefreshTabListUI(tab);
        RefreshCurSelectListItemUI();
    }
    /// <summary>
    /// Maps tab id to its tab item. It is rebuilt by CreateTabListUI and used for selection
    /// highlights and red points.
    /// </summary>
    private Dictionary<int, ComponentArmyFlagTabItem> dicArmyFlagTabItem = new Dictionary<int, ComponentArmyFlagTabItem>();
    private void CreateTabListUI(int tab)
    {
        // Both the scroll items and the map are cleared, so a rebuild does not throw on duplicate
        // keys in Add.
        spl_activity_tab.ClearItem();
        dicArmyFlagTabItem.Clear();
        Dictionary<int, Dictionary<int, InsActTaskVo>> temp1 = ArmyFlagActivityData.Ins.dicInsTaskItem_Vo;
        // Creates one tab item per key of dicInsTaskItem_Vo, in the dictionary's enumeration
        // order. A missing config is passed to UpdateUI as null.
        foreach(int key in temp1.Keys)
        {
            ComponentArmyFlagTabItem itemTemp = spl_activity_tab.AddItem<ComponentArmyFlagTabItem>();
            Act_insideMessageVo configVo = ArmyFlagActivityData.Ins.GetInsideConfigVoID(key);
            dicArmyFlagTabItem.Add(key, itemTemp);
            itemTemp.UpdateUI(configVo,key);
        }
        spl_activity_tab.Reposition(true);
        //刷新index
        RefreshTabListUI(tab);
    }
    //刷新TabUI
    private void RefreshTabListUI(int tab)
    {
        // Does nothing when the tab is already current, so RefreshPanelUI then only redraws the
        // details. RefreshSelectTabUI runs before curTabId changes because it needs the old id to
        // clear the old highlight.
        if(curTabId!=tab)
        {
            //刷新tab列表的选中项
            RefreshSelectTabUI(tab);
            curTabId = tab;
            if (ArmyFlagActivityData.Ins.curArmyFlagMessageVo != null)
            {
                // Hands the new tab to the shared message object. RefreshCurSelectListItemUI reads
                // curTab and the task lists from that object afterwards, so this step must come
                // first.
                ArmyFlagActivityData.Ins.curArmyFlagMessageVo.UpdateInfo(tab);
            }
        }
    }
    //刷新特效的显示
    private void RefreshEffectShow(string effectName)
    {
        // All anchors are hidden first, then only the one matching effectName is shown. A null or
        // unknown name leaves all four hidden.
        go_effect_xw_pos.SetActive(false);
        go_effect_bh_pos.SetActive(false);
        go_effect_ql_pos.SetActive(false);
        go_effect_zq_pos.SetActive(false);
        if ("ui_xuanwuqi" == effectName)
        {
            go_effect_xw_pos.SetActive(true);
        }
        else if ("ui_zhuqueqi" == effectName)
        {
            go_effect_zq_pos.SetActive(true);
        }
        else if ("ui_baihuqi" == effectName)
        {
            go_effect_bh_pos.SetActive(true);
        }
        else if ("ui_qinglongqi" == effectName)
        {
            go_effect_ql_pos.SetActive(true);
        }
    }
    //刷新选中的tab
    private void RefreshSelectTabUI(int tab)
    {
        // A curTabId of 0 means no tab is highlighted yet, so only the new tab is lit. Ids missing
        // from the map are skipped without error.
        if (curTabId != 0)
        {
            if (dicArmyFlagTabItem.ContainsKey(curTabId))
            {
                dicArmyFlagTabItem[curTabId].RefreshSelectIconShow(false);
            }
            if (dicArmyFlagTabItem.ContainsKey(tab))
            {
                dicArmyFlagTabItem[tab].RefreshSelectIconShow(true);
            }
        }
        else
        {
            if (dicArmyFlagTabItem.ContainsKey(tab))
            {
                dicArmyFlagTabItem[tab].RefreshSelectIconShow(true);
            }
        }
    }
    /// <summary>
    /// 刷新选中的列表项
    /// </summary>
    private void RefreshCurSelectListItemUI()
    {
        //刷新详情
        CurSelectArmyFlagMessageVo messageVo = ArmyFlagActivityData.Ins.curArmyFlagMessageVo;
        // A null message, config or details1 returns without change, so the previous layout stays
        // on screen.
        if (messageVo != null)
        {
            Act_insideMessageVo configVo = ArmyFlagActivityData.Ins.GetInsideConfigVoID(messageVo.curTab);
            if (configVo != null)
            {
                if (configVo.details1 != null)
                {
                    // The tab id is appended to a fixed prefix: tab 3 gives "ui_jq0005_13".
                    string spriteName = "ui_jq0005_1" + messageVo.curTab;
                    sp_flagIcon_tip.SetSpriteName(spriteName);

                    {
                        //累计充值
                        if (configVo.help == 1)
                        {
                            //生成军旗模型
                            int temp = GameUtil.IntParse(configVo.extra_id);
                            // For help 1, the tab config's extra_id is parsed as a flag config id.
                            // If no config is found, the previous model and effect stay.
                            FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(temp);
                            if(flagConfigVo != null)
                            {
                                Singleton<DisplayManager>.Ins.CreateFlag(flagConfigVo.GetFlagResName("_self"), flagConfigVo.eff);
                                RefreshEffectShow(flagConfigVo.eff);
                            }
                            // Switches to the list layout and hides the single-task layout used by
                            // help 2 and 3.
                            go_itemType.SetActive(true);
                            go_tipType.SetActive(false);
                            spl_accumulate_items.ClearItem();
                            dicActivityArmyFlagView.Clear();
                            for (int i = 0; i < messageVo.curInsActTaskVoList.Count; i++)
                            {
                                // The task's index from GetTaskIndexByTaskID is 1-based and
                                // converted to 0-based here. A result below 0 still creates and
                                // registers the view, but leaves it without data.
                                int index = ArmyFlagActivityData.Ins.GetTaskIndexByTaskID(messageVo.curInsActTaskVoList[i].taskId)-1;
                                ComponentActivityArmyFlagView armyFlagView = spl_accumulate_items.AddItem<ComponentActivityArmyFlagView>();
                                // The map is keyed by taskId for later updates, so a duplicate
                                // task id in the list would make Add throw.
                                dicActivityArmyFlagView.Add(messageVo.curInsActTaskVoList[i].taskId, armyFlagView);

                                // Each view's inner scroll panel is set two depth levels above
                                // this panel so it draws on top. This runs before the skip check,
                                // so skipped views get the same depth.
                                UIPanel panel = armyFlagView.spl_coin_items.tf.GetComponent<UIPanel>();
                                panel.depth = this.panel.go.GetComponent<UIPanel>().depth + 2;
                                if (index<0)
                                    continue;
                                armyFlagView.UpdateUI(messageVo.curInsActTaskVoList[i], index, i);
                            }
                            spl_accumulate_items.Reposition(true);
                            //刷新特殊奖励
                            //累计充值需额外符合充值条件的数值可领取一次额外奖励
                            if (messageVo.extroInsActTaskVo != null)
                            {
                                // Without an extra task, the special reward area keeps whatever it
                                // last showed.
                                UpdateSpecialRewardItem(messageVo.extroInsActTaskVo);
                            }
                        }
                        //解扣材料
                        else if (configVo.help == 2)
                        {
                            // For help 2, the tip layout shows the item-cost label and the second
                            // tip icon, and hides the VIP label and the third tip icon.
                            go_itemType.SetActive(false);
                            go_tipType.SetActive(true);
                            lbl_vip_num.SetActive(false);
                            lbl_consume_num.SetActive(true);
                            sp_content_tip2_icon.SetActive(true);
                            sp_content_tip3_icon.SetActive(false);
                            if (configVo.details2 != null)
                            {
                                // details2 is used only when it splits into exactly three '|'
                                // parts, and the middle part is shown: "a|20|b" shows "20".
                                if (configVo.details2.Split('|').Length == 3)
                                {
                                    lbl_content2_num.Text = configVo.details2.Split('|')[1];
                                }
                            }
                            // The stats and button state below are drawn only when the tab has
                            // exactly one task.
                            if (messageVo.curInsActTaskVoList.Count == 1)
                            {
                                InsActTaskVo taskVo = messageVo.curInsActTaskVoList[0];
                                if (taskVo.insideConfigVo != null)
                                {
                                    // The task config's reward field is parsed as a flag config
                                    // id, which supplies the stats, the description, the model and
                                    // the effect.
                                    int temp = GameUtil.IntParse(taskVo.insideConfigVo.reward);
                                    FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(temp);
                                    if (flagConfigVo != null)
                                    {
                                        lbl_curAttact_num.Text = "+" + flagConfigVo.atk;
                                        lbl_curDef_num.Text = "+" + flagConfigVo.def;
                                        lbl_curHp_num.Text = "+" + flagConfigVo.hp;
                                        lbl_attribute.Text = flagConfigVo.desc;
                                        Singleton<DisplayManager>.Ins.CreateFlag(flagConfigVo.GetFlagResName("_self"), flagConfigVo.eff);
                                        RefreshEffectShow(flagConfigVo.eff);
                                    }
                                    // The button and cost are refreshed even when the flag config
                                    // was not found.
                                    UpdateType2TaskItem(taskVo.messageVo);
                                }
                            }
                        }
                        //充值大R
                        else if (configVo.help == 3)
                        {
                            // For help 3, the tip layout shows the VIP label and the third tip
                            // icon, and hides the item-cost label.
                            go_itemType.SetActive(false);
                            go_tipType.SetActive(true);
                            lbl_vip_num.SetActive(true);
                            lbl_consume_num.SetActive(false);
                            sp_content_tip2_icon.SetActive(false);
                            sp_content_tip3_icon.SetActive(true);
                            if (!string.IsNullOrEmpty(configVo.details2))
                            {
                                // details2 is prefixed as shown: "5" displays "VIP5".
                                lbl_content3_num.Text = "VIP" + configVo.details2;
                            }
                            // This is the default button text. UpdateType3TaskItem below may
                            // overwrite it according to the claim state.
                            lbl_get.Text = Language.GetTextByLanguageId(4);
                            if (messageVo.curInsActTaskVoList.Count == 1)
                            {
                                if(messageVo.curInsActTaskVoList[0].insideConfigVo!=null && messageVo.curInsActTaskVoList[0].messageVo != null)
                                {
                                    int temp = GameUtil.IntParse(messageVo.curInsActTaskVoList[0].insideConfigVo.reward);
                                    FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(temp);
                                    if (flagConfigVo != null)
                                    {
                                        lbl_curAttact_num.Text = "+"+flagConfigVo.atk;
                                        lbl_curDef_num.Text = "+" + flagConfigVo.def;
                                        lbl_curHp_num.Text = "+" + flagConfigVo.hp;
                                        lbl_attribute.Text = flagConfigVo.desc;
                                        Singleton<DisplayManager>.Ins.CreateFlag(flagConfigVo.GetFlagResName("_self"), flagConfigVo.eff);
                                        RefreshEffectShow(flagConfigVo.eff);
                                    }
                                }
                                // A null message is passed through, and UpdateType3TaskItem then
                                // returns without changes.
                                UpdateType3TaskItem(messageVo.curInsActTaskVoList[0].messageVo);
                            }
                           
                        }
                    }
                }
            }

        }
    }
    //----------累计充值类型-----------
    //刷新累计充值的特殊项
    private void UpdateSpecialRewardItem(InsActTaskVo taskVo)
    {
        // The flag config for the special reward comes from the extra_id of the task's inside
        // config.
        int configId = GameUtil.IntParse(taskVo.insideConfigVo.extra_id);
        FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(configId);
        if (flagConfigVo != null)
        {
            // The task is stored before the overload below runs, because that overload writes the
            // new message onto curSpecialActTaskVo.
            curSpecialActTaskVo = taskVo;
            lbl_special_tip.Text = flagConfigVo.desc;
            sp_item_icon.SetSpriteName(flagConfigVo.icon);
            // Passes the task's current message to the overload that draws the claim state and
            // progress.
            UpdateSpecialRewardItem(taskVo.messageVo);
        }
    }
    //刷新特殊奖励的领取状态和进度
    public void UpdateSpecialRewardItem(TaskMessageVo messageVo)
    {
        // Stores the new message on curSpecialActTaskVo so BtnClickGetReward acts on the latest
        // state. Callers must have set curSpecialActTaskVo first.
        if(messageVo != null)
        {
            curSpecialActTaskVo.messageVo = messageVo;
            //刷新需求进度
            if (messageVo.receiveProgress == 1)
            {
                lbl_specialBtn_name.Text = Language.GetTextByLanguageId(15);
                btn_specialTask_state.SetEnable(false);
            }
            else
            {
                if (messageVo.progress == 1)
                {
                    lbl_specialBtn_name.Text = Language.GetTextByLanguageId(16);
                    btn_specialTask_state.SetEnable(true);
                }
                else
                {
                    InsideActVo insideActVo = InsideActivityData.Ins.GetActivity(curSpecialActTaskVo.activityId);
                    if (insideActVo != null && insideActVo.messageVo != null)
                    {

                        lbl_specialBtn_name.Text = Language.GetTextByLanguageId(18);
                        btn_specialTask_state.SetEnable(false);
                    }
                }
            }
            InsideActVo activityVo = InsideActivityData.Ins.GetActivity(curSpecialActTaskVo.activityId);
            if (activityVo != null && activityVo.messageVo != null)
            {
                // The task id is mapped to its inside config id to read the target from
                // extra_probability. Progress is capped at that target: with a target of 5, an
                // achieve of 3 shows "3/5" and an achieve of 7 shows "5/5".
                int insConfigID = ArmyFlagActivityData.Ins.GetConfigIDByTaskID(messageVo.taskId);
                if (activityVo.messageVo.dicActs.ContainsKey(insConfigID))
                {
                    //需要的概率
                    int temp = GameUtil.IntParse(activityVo.messageVo.dicActs[insConfigID].extra_probability);
                    //当前通关进度
                    int achieveTemp = messageVo.achieve;
                    if (achieveTemp < temp)
                    {
                        lbl_progress.Text = achieveTemp + "/" + temp;
                    }
                    else
                    {
                        lbl_progress.Text = temp + "/" + temp;
                    }
                }
            }
        }

    }
    //—————————————解扣类型—————————
    public void UpdateType2TaskItem(TaskMessageVo messageVo)
    {
        // Runs only while the shared message's tab equals curTabId and that tab holds exactly one
        // task, so an update for another tab changes nothing.
        if (messageVo != null)
        {
            CurSelectArmyFlagMessageVo temp = ArmyFlagActivityData.Ins.curArmyFlagMessageVo;
            if (temp != null && temp.curTab == curTabId)
            {
                if (temp.curInsActTaskVoList.Count == 1)
                {
                    //领取的文字替换
                    //领取状态
                    if (messageVo.receiveProgress == 1)
                    {
                        // Claimed disables the button with text 26. Any other state enables it
                        // with text 27, and BtnClickGet then runs the cost check.
                        btn_get.SetEnable(false);
                        lbl_get.Text = Language.GetTextByLanguageId(26);
                    }
                    else
                    {
                        btn_get.SetEnable(true);
                        lbl_get.Text = Language.GetTextByLanguageId(27);
                    }

                    if (messageVo != null && messageVo.otherData != null)
                    {
                        // The first part of otherData is an item config id, used for the icon, and
                        // the second is the amount shown. Both are written only when the split
                        // gives two parts and the item config exists.
                        string[] strArray = messageVo.otherData.Split(';');
                        if (strArray.Length == 2)
                        {
                            //替换item的图标
                            int temp1 = GameUtil.IntParse(strArray[0]);
                            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(temp1);
                            if (itemConfigVo != null)
                            {
                                lbl_consume_num.Text = strArray[1];
                                sp_icon.SetSpriteName(itemConfigVo.icon);
                            }
                        }
                    }
                }
            }
        }

    }
    //—————————大R充值类型
    public void UpdateType3TaskItem(TaskMessageVo messageVo)
    {
        if (messageVo != null)
        {
            CurSelectArmyFlagMessageVo temp = ArmyFlagActivityData.Ins.curArmyFlagMessageVo;
            if (temp != null && temp.curTab == curTabId)
            {
                if (temp.curInsActTaskVoList.Count == 1)
                {
                    // Like UpdateType2TaskItem, this draws only for the visible tab when it has
                    // exactly one task.
                    Act_insideMessageVo configVo = ArmyFlagActivityData.Ins.GetInsideConfigVoID(temp.curTab);
                    if(configVo != null)
                    {
                        // The task id is built from the tab: tab 4 gives (3500 + 4) * 100 + 1 =
                        // 350401. UpdateArmyFlagActivityItem recovers the tab from such an id by
                        // taskId / 100 % 100, so 350401 gives 4.
                        int tempId = (3500 + temp.curTab)*100+1;
                        InsActTaskVo taskVo = ArmyFlagActivityData.Ins.GetInsActTaskVo(temp.curTab, tempId);
                        //领取
                        if (messageVo.receiveProgress == 1)
                        {
                            lbl_get.Text = Language.GetTextByLanguageId(26);
                            btn_get.SetEnable(false);
                        }
                        else
                        {
                            // A met condition shows text 28. An unmet one, when the activity data
                            // exists, shows text 4 with the button still enabled, so a click leads
                            // to the recharge panel in BtnClickGet.
                            if (messageVo.progress == 1)
                            {
                                lbl_get.Text = Language.GetTextByLanguageId(28);
                                btn_get.SetEnable(true);
                            }
                            else
                            {
                                InsideActVo insideActVo = InsideActivityData.Ins.GetActivity(taskVo.activityId);
                                if (insideActVo != null && insideActVo.messageVo != null)
                                {
                                    lbl_get.Text = Language.GetTextByLanguageId(4);
                                    btn_get.SetEnable(true);
                                }
                            }
                        }
                        InsideActVo activityVo = InsideActivityData.Ins.GetActivity(taskVo.activityId);
                        if (activityVo != null && activityVo.messageVo != null)
                        {
                            // The VIP target is read from details2 of the matching act config. The
                            // shown count is capped at it: a target of 6 with an achieve of 8
                            // shows "6/6".
                            int insConfigID = ArmyFlagActivityData.Ins.GetConfigIDByTaskID(messageVo.taskId);
                            if (activityVo.messageVo.dicActs.ContainsKey(insConfigID))
                            {
                                //需要的VIP等级
                                int temp1 = GameUtil.IntParse(activityVo.messageVo.dicActs[insConfigID].details2);
                                //当前VIP的等级
                                int achieveTemp = messageVo.achieve;
                                if (achieveTemp < temp1)
                                {
                                    lbl_vip_num.Text = achieveTemp + "/" + temp1;
                                }
                                else
                                {
                                    lbl_vip_num.Text = temp1 + "/" + temp1;
                                }
                            }
                        }
                            

                    }
                }
            }
        }

    }
    //军旗刷新
    private Dictionary<int, ComponentActivityArmyFlagView> dicActivityArmyFlagView = new Dictionary<int, ComponentActivityArmyFlagView>();
    private void UpdateArmyFlagActivityItem(TaskMessageVo taskVo,ActivityType type)
    {
        //刷新数据
        if (taskVo != null)
        {
            CurSelectArmyFlagMessageVo messageVo = ArmyFlagActivityData.Ins.curArmyFlagMessageVo;
            if (messageVo != null)
            {
                Act_insideMessageVo configVo = ArmyFlagActivityData.Ins.GetInsideConfigVoID(messageVo.curTab);
                // Widgets are redrawn only when the task belongs to the visible tab, with the tab
                // taken from the id's middle digits: 350201 / 100 % 100 = 2.
                if (configVo != null&&messageVo.curTab==taskVo.taskId/100%100)
                {
                    //累计充值
                    if (configVo.help == 1)
                    {

                        if (dicActivityArmyFlagView.ContainsKey(taskVo.taskId))
                        {
                            dicActivityArmyFlagView[taskVo.taskId].UpdateUI(taskVo);
                        }
                        //刷新特殊奖励
                        if(curSpecialActTaskVo != null && curSpecialActTaskVo.taskId == taskVo.taskId)
                        {
                            // Here taskVo is a TaskMessageVo, so this calls the overload that
                            // updates the claim state and progress rather than the one that
                            // reloads the flag config.
                            UpdateSpecialRewardItem(taskVo);
                        }
                    }
                    //解扣
                    else if (configVo.help == 2)
                    {
                        UpdateType2TaskItem(taskVo);
                    }
                    //充值
                    else if (configVo.help == 3)
                    {
                        UpdateType3TaskItem(taskVo);
                    }

                }
            }
            // The red point of the task's own tab is refreshed even when another tab is visible.
            if(ArmyFlagActivityData.Ins.curArmyFlagMessageVo!=null)
            {
                int tabTemp = ArmyFlagActivityData.Ins.GetTabIDByTaskID(taskVo.taskId);
                if (dicArmyFlagTabItem.ContainsKey(tabTemp))
                {
                    dicArmyFlagTabItem[tabTemp].RefreshRedPointShow(tabTemp);
                }
            }
        }
    }
    public void UpdateRenderTexture()
    {
        // Rebinds the image to the display manager's new render texture, as GetCom does at start.
        tx_flag_image.uiTexture.mainTexture = Singleton<DisplayManager>.Ins.renderTexture;
    }
}
