/*
 * Drives the three-visit grass house activity panel: it binds its widgets by name, subscribes to
 * ThreeVisitGrassHouseActivityData and ItemData on first open, and redraws from the activity held
 * by InsideActivityData. UpdateUI rebuilds the three welfare rows and the free-item counter, then
 * picks the panel mode from the task count. Four or more tasks give the reward-claim mode, and
 * exactly one task gives the preview mode. Button handlers send requests through the data class or
 * ActivityData and lock the state button until RefreshRewardShow unlocks it, while the per-frame
 * Update keeps the countdown ticking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThreeVisitGrassHouseMediator : BaseMediator
{
    /// <summary>
    /// 界面控件
    /// </summary>
    CLabel lbl_title;//标题
    CButton btn_close;//关闭界面按钮

    //顶部背景控件
    CLabel lbl_countDown; //倒计时
    CLabel lbl_card_num;//激请函数量


    //第一兰控件
    CButton btn_state;//领话术或拜访UI按钮
    CLabel lbl_state;//领话术或拜访文本
	CScrollPanel spl_welfare_items; //福利

    //第二栏控件
    CLabel lbl_talk;  //话术

    //第三栏控件
    CLabel lbl_free_item_num; //免费道具数量
    CButton btn_add_item; //增加道具按钮

    //第四兰(多奖励)
    CGrid gd_reward;
    CSprite sp_reward_item1;
    CLabel lbl_item1_num;
    CSprite sp_reward_other1;

    CSprite sp_reward_item2;
    CLabel lbl_item2_num;
    CSprite sp_reward_other2;

    CSprite sp_reward_item3;
    CLabel lbl_item3_num;
    CSprite sp_reward_other3;

    CGameObject go_anotherReward_effectPos;

    //界面写死的文本
    CLabel lbl_gainInviteCard_tip;
    CButton btn_help;
    CLabel lbl_time;
    CLabel lbl_curInviteCard_num_tip;
    CLabel lbl_left_tip;

    /// <summary>
    /// Re-read on each UpdateUI from InsideActivityData and null while no ThreeVisitGrassHouse
    /// activity exists; the handlers that read it check it first.
    /// </summary>
    InsideActVo curActVo;

    /// <summary>
    /// Welfare rows keyed by the taskId that each placeholder TaskMessageVo gets from
    /// DestroyData(i) in UpdateUI; a server task message reaches a row only when its taskId matches
    /// one of these keys.
    /// </summary>
    Dictionary<int, ComponentThreeVisitItem> dicThreeVisitActivity_View = new Dictionary<int, ComponentThreeVisitItem>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/activity/ins_activity/three_visit_grass_house_activity/panel_three_visit_grass_house");
    }

    protected override void GetCom()
    {
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;

        lbl_countDown = panel.GetCom("(Label)lbl_countDown") as CLabel;
        lbl_card_num = panel.GetCom("(Label)lbl_card_num") as CLabel;

        btn_state = panel.GetCom("(Button)btn_state") as CButton;
        lbl_state = panel.GetCom("(Label)lbl_state") as CLabel;
		spl_welfare_items = panel.GetCom("(ScrollPanel)spl_welfare_items") as CScrollPanel;

        lbl_talk = panel.GetCom("(Label)lbl_talk") as CLabel;

        lbl_free_item_num = panel.GetCom("(Label)lbl_free_item_num") as CLabel;
        btn_add_item = panel.GetCom("(Button)btn_add_item") as CButton;

        gd_reward = panel.GetCom("(Grid)gd_reward") as CGrid;
        sp_reward_item1 = panel.GetCom("(Sprite)sp_reward_item1") as CSprite;
        lbl_item1_num = panel.GetCom("(Label)lbl_item1_num") as CLabel;
        sp_reward_other1 = panel.GetCom("(Sprite)sp_reward_other1") as CSprite;
        sp_reward_item2 = panel.GetCom("(Sprite)sp_reward_item2") as CSprite;
        lbl_item2_num = panel.GetCom("(Label)lbl_item2_num") as CLabel;
        sp_reward_other2 = panel.GetCom("(Sprite)sp_reward_other2") as CSprite;
        sp_reward_item3 = panel.GetCom("(Sprite)sp_reward_item3") as CSprite;
        lbl_item3_num = panel.GetCom("(Label)lbl_item3_num") as CLabel;
        sp_reward_other3 = panel.GetCom("(Sprite)sp_reward_other3") as CSprite;
        go_anotherReward_effectPos = panel.GetCom("(GameObject)go_anotherReward_effectPos") as CGameObject;

        lbl_gainInviteCard_tip = panel.GetCom("(Label)lbl_gainInviteCard_tip") as CLabel;
        btn_help = panel.GetCom("(Button)btn_help") as CButton;

        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        lbl_curInviteCard_num_tip = panel.GetCom("(Label)lbl_curInviteCard_num_tip") as CLabel;
        lbl_left_tip = panel.GetCom("(Label)lbl_left_tip") as CLabel;
    }

    protected override void Init()
    {
        // Widgets must be bound before the click wiring and text assignments below dereference
        // them.
        GetCom();

        SetFix(29);
        // The reward grid starts hidden; RefreshState shows it only in preview mode.
        gd_reward.SetActive(false);

        btn_state.SetClickDelegate(BtnClickState);
        btn_add_item.SetClickDelegate(BtnAddItem);
        btn_close.SetClickDelegate(Close);
        btn_help.SetClickDelegate(HelpBtnClick);

        lbl_time.Text = Language.GetTextByLanguageId(1031);
        lbl_curInviteCard_num_tip.Text = Language.GetTextByLanguageId(1130);
        lbl_left_tip.Text = Language.GetTextByLanguageId(1131);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 30;
        lbl_time.FontSize = 24;
        lbl_countDown.FontSize = 18;
        lbl_card_num.FontSize = 20;
        lbl_curInviteCard_num_tip.FontSize = 20;
        lbl_left_tip.FontSize = 20;
        lbl_free_item_num.FontSize = 20;
        lbl_state.FontSize = 30;
        lbl_talk.FontSize = 20;
        lbl_item1_num.FontSize = 22;
        lbl_item2_num.FontSize = 22;
        lbl_item3_num.FontSize = 22;
        lbl_gainInviteCard_tip.FontSize = 20;
    }

    protected override void FirstOpen()
    {
        // Handlers are added with +=, and ThreeVisitGrassHouseActivityData.Reset is what removes
        // them; the UpdateUI call below draws the panel from whatever activity data is already
        // cached.
        ThreeVisitGrassHouseActivityData.Ins.UpdateThreeVisitActivityDelegate += UpdateUI;
        ThreeVisitGrassHouseActivityData.Ins.UpdateThreeVisitActivityItemDelegate += UpdateUIItem;
        ThreeVisitGrassHouseActivityData.Ins.UpdateThreeVisitAskWelfareNumDelegate += UpdateThreeVisitAskWelfareNum;

        // RefreshCardItemNum doubles as the ItemData handler, which is why it filters on the item
        // id.
        ItemData.Ins.updateItemDelegate += RefreshCardItemNum;

        UpdateUI();
    }

    public override void Open()
    {
        base.Open();
    }

    void LoadDelegateTexture(string interim, UnityEngine.Object asset)
    {
    }

    protected override void UnloadBigRes()
    {
    }

    public override void Update(float deltaTime)
    {
        // Both guards keep the per-frame work off until the panel has been initialised and is
        // visible.
        if (!isInit)
            return;
        if (!IsOpen)
            return;

        if (curActVo != null)
        {
            int time = WorldData.Ins.GetDeltaTime(curActVo.messageVo.stopTime);
            // The label is only rewritten while time remains, so at zero or after the stop time it
            // keeps its last value.
            if (time > 0)
            {
                lbl_countDown.Text = GameUtil.GetTimeStringWithDay(time);
            }
        }
    }

    /// <summary>
    /// Does nothing when isNoOpen is set, so the timer callback in RefreshRewardShow leaves the
    /// button alone if it fires after the panel is closed.
    /// </summary>
    public void SetBtnStateEnable(bool isEnable)
    {
        if (!isNoOpen)
        {
            btn_state.SetEnable(isEnable);
        }
    }

    private void BtnClickState(CButton resource)
    {
        // The button's meaning follows the task count that UpdateUI also uses. Four or more tasks
        // claim the reward and lock the button until RefreshRewardShow runs. One task starts a
        // visit. Any other count only shows a tip.
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
        {
            if (curActVo.tasks.Count >= 4)
            {
                ActivityData.Ins.SendReceiveAward(curActVo.actId, 0);
                Singleton<EffectManager>.Ins.PlayUiEffect("xunfang_01", sp_reward_item1.tf, sp_reward_item1.GetWidget(), 2f);
                Singleton<EffectManager>.Ins.PlayUiEffect("xunfang_01", sp_reward_item2.tf, sp_reward_item2.GetWidget(), 2f);
                Singleton<EffectManager>.Ins.PlayUiEffect("xunfang_01", sp_reward_item3.tf, sp_reward_item3.GetWidget(), 2f);
                // Locked here so repeated clicks cannot claim again before the reward display
                // re-enables it.
                SetBtnStateEnable(false);
            }
            else if (curActVo.tasks.Count == 1)
            {
                // A visit spends item 1070101 when the player owns any, which is the same id
                // lbl_card_num counts; otherwise it is paid in gold.
                ItemVo itemVo = ItemData.Ins.GetItem(1070101);
                if (itemVo != null && itemVo.messageVo.itemNum > 0)
                {
                    ThreeVisitGrassHouseActivityData.Ins.SendSgmlXFReq(curActVo.actId);
                }
                else
                {
                    // The gold price comes from GetCost1ByBuyNum of the first task's achieve
                    // count, and the request is sent from the callback handed to
                    // CheckConsumeItemIsEnough together with this price.
                    int count = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum(curActVo.tasks[0].achieve);
                    MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                    {
                        ThreeVisitGrassHouseActivityData.Ins.SendSgmlXFReq(curActVo.actId);
                    }, Const.ITEM_GOLD, count, Language.GetTextByLanguageId(46, count.ToString()), Language.GetTextByLanguageId(47));
                }
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(48));
            }
        }
    }

    private void BtnAddItem(CButton resource)
    {
        // Buying an extra item uses the same GetCost1ByBuyNum(tasks[0].achieve) price as a paid
        // visit, so both prices move together as achieve grows.
        if (curActVo != null && curActVo.tasks != null && curActVo.tasks.Count > 0)
        {
            int count = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum(curActVo.tasks[0].achieve);
            string text = Language.GetTextByLanguageId(49, count.ToString());

            MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
            {
                ThreeVisitGrassHouseActivityData.Ins.SendSgmlBuyQJReq(curActVo.actId);
            }, Const.ITEM_GOLD, count, text, Language.GetTextByLanguageId(47));
        }
    }

    private void UpdateUI()
    {
        // When the activity has ended this becomes null and the rest is skipped, so the previous
        // view stays on screen.
        curActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ThreeVisitGrassHouse);

        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
        {
            lbl_title.Text = curActVo.messageVo.name;

            // The scroll panel and the dictionary are cleared together so that rows and keys stay
            // in step; clearing only the dictionary would leave old rows on screen, and clearing
            // only the rows would make the Add below meet an existing key.
            spl_welfare_items.ClearItem();
            dicThreeVisitActivity_View.Clear();

            if (curActVo.tasks != null && curActVo.tasks.Count > 0)
            {
                if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
                {
                    // The second '|' field of limit is the free allowance, and remaining =
                    // allowance - tasks[0].receiveProgress clamped at zero. For example, limit
                    // "x|5" with progress 2 shows 3/5, and progress 7 shows 0/5. The same
                    // remaining count replaces "%s2" in the description text.
                    int freeQJNum = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
                    if (freeQJNum - curActVo.tasks[0].receiveProgress < 0)
                    {
                        lbl_free_item_num.Text = "0" + "/" + freeQJNum;
                        lbl_gainInviteCard_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", "0");
                    }
                    else
                    {
                        lbl_free_item_num.Text = freeQJNum - curActVo.tasks[0].receiveProgress + "/" + freeQJNum;
                        lbl_gainInviteCard_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (freeQJNum - curActVo.tasks[0].receiveProgress).ToString());
                    }
                }

                RefreshCardItemNum(1070101);

                // Three placeholder rows are built from fresh TaskMessageVo objects reset by
                // DestroyData(i), so the list has its rows before any server task is applied to
                // them.
                for (int i = 1; i <= 3; i++)
                {
                    ComponentThreeVisitItem component = spl_welfare_items.AddItem<ComponentThreeVisitItem>();
                    TaskMessageVo taskVo = new TaskMessageVo();
                    taskVo.DestroyData(i);
                    InsActTaskVo insTaskVo = new InsActTaskVo(taskVo.taskId, taskVo, curActVo.actId);
                    component.UpdateUI(insTaskVo);
                    dicThreeVisitActivity_View.Add(taskVo.taskId, component);
                }
                // Laid out once, after all three rows are added.
                spl_welfare_items.Reposition(true);

                // In claim mode the placeholders are overwritten with the activity's own tasks,
                // where row key i gets tasks[i]. tasks[0] is therefore never a row and stays the
                // counter task read above.
                if (curActVo.tasks.Count >= 4)
                {
                    RefreshState(true);
                    for (int i = 1; i <= 3; i++)
                    {
                        if (dicThreeVisitActivity_View.ContainsKey(i))
                        {
                            dicThreeVisitActivity_View[i].UpdateUI(curActVo.tasks[i]);
                        }
                    }
                }
                else if (curActVo.tasks.Count == 1)
                {
                    RefreshState(false);
                }
            }
        }
    }

    private void UpdateUIItem(TaskMessageVo messageVo, ActivityType type)
    {
        if (messageVo != null)
        {
            // A message with taskId 0 is the counter task, whose receiveProgress feeds the
            // free-item label directly; any other id is routed to its row.
            if (messageVo.taskId == 0)
            {
                if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null && curActVo.tasks != null && curActVo.tasks.Count > 0)
                {
                    int freeQJNum = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
					if(freeQJNum-messageVo.receiveProgress<0)
					{
						lbl_free_item_num.Text = "0" + "/" + freeQJNum;
					}
					else
					{
						lbl_free_item_num.Text = freeQJNum - messageVo.receiveProgress + "/" + freeQJNum;
					}
                }
            }
            else
            {
                if (dicThreeVisitActivity_View.ContainsKey(messageVo.taskId))
                {
                    dicThreeVisitActivity_View[messageVo.taskId].UpdateUI(messageVo);
                }
            }
        }

        // Recomputed from the cached tasks[0] after the message-specific branch, so when both run,
        // the label finally shows the cached task's value and the description tip is refreshed as
        // well.
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null && curActVo.tasks != null && curActVo.tasks.Count > 0)
        {
            int freeQJNum = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1 ]);
			if(freeQJNum  - curActVo.tasks[0].receiveProgress<0)
			{
				lbl_free_item_num.Text="0" + "/" + freeQJNum;
				lbl_gainInviteCard_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", "0");
			}
			else
			{
				lbl_free_item_num.Text = freeQJNum - curActVo.tasks[0].receiveProgress + "/" + freeQJNum;
				lbl_gainInviteCard_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (freeQJNum - curActVo.tasks[0].receiveProgress).ToString());
			}
        }
    }

    private void UpdateThreeVisitAskWelfareNum(string askWelfareNum)
    {
        // The string argument is not read; each row recomputes its own cost from the activity's
        // otherData.
        foreach (var item in dicThreeVisitActivity_View.Values)
        {
            item.UpdateCostNum();
        }
    }

    private void RefreshCardItemNum(int itemId)
    {
        // Ignores changes to every other item; a player with no ItemVo for this id sees 0.
        if (itemId == 1070101)
        {
            ItemVo itemVo = ItemData.Ins.GetItem(itemId);
            if (itemVo != null)
            {
                lbl_card_num.Text = itemVo.messageVo.itemNum.ToString();
            }
            else
            {
                lbl_card_num.Text = "0";
            }
        }
    }

    public void RefreshState(bool isGetReward)
    {
        // True shows the claim text and the describe-config text in place of the reward grid;
        // false shows the preview text with the grid.
        if (isGetReward)
        {
            //领取福利状态
            lbl_state.Text = Language.GetTextByLanguageId(50);
            gd_reward.SetActive(false);
            lbl_talk.SetActive(true);

            ActivityDescribeConfigVo activityDescribeConfigVo = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(1000);//这个1000是特殊的配置表里面写死的
            if (activityDescribeConfigVo != null)
            {
                lbl_talk.Text = activityDescribeConfigVo.act_des;
            }
        }
        else
        {
            //显示预览状态
            lbl_state.Text = Language.GetTextByLanguageId(51);
            gd_reward.SetActive(true);
            lbl_talk.SetActive(false);
        }
    }

    public void RefreshRewardShow(List<ShowItemMessageVo> showItemMessageVoList)
    {
        if (showItemMessageVoList != null)
        {
            // Slots map one-to-one to the first three entries; fewer than three entries only shows
            // a tip, and the state button stays as it was.
            if (showItemMessageVoList.Count >= 3)
            {
                // An itemId of 1 shows the fixed sp_reward_other icon and hides the count; any
                // other id takes its icon from ItemConfigVo and prints "X" plus the count, and an
                // id missing from config leaves the slot untouched.
                if (showItemMessageVoList[0].itemId == 1)
                {
                    //显示银子图标，金币数量文本隐藏
                    lbl_item1_num.SetActive(false);
                    sp_reward_other1.SetActive(true);
                }
                else
                {
                    ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(showItemMessageVoList[0].itemId);
                    if (itemConfigVo != null)
                    {
                        sp_reward_other1.SetActive(false);
                        sp_reward_item1.SetSpriteName(itemConfigVo.icon);
                        lbl_item1_num.SetActive(true);
                        lbl_item1_num.Text = "X" + showItemMessageVoList[0].itemNum;
                    }
                }

                if (showItemMessageVoList[1].itemId == 1)
                {
                    //显示银子图标，金币数量文本隐藏
                    lbl_item2_num.SetActive(false);
                    sp_reward_other2.SetActive(true);
                }
                else
                {
                    ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(showItemMessageVoList[1].itemId);
                    if (itemConfigVo != null)
                    {
                        sp_reward_other2.SetActive(false);
                        sp_reward_item2.SetSpriteName(itemConfigVo.icon);
                        lbl_item2_num.SetActive(true);
                        lbl_item2_num.Text = "X" + showItemMessageVoList[1].itemNum;
                    }
                }

                if (showItemMessageVoList[2].itemId == 1)
                {
                    //显示银子图标，金币数量文本隐藏
                    lbl_item3_num.SetActive(false);
                    sp_reward_other3.SetActive(true);
                }
                else
                {
                    ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(showItemMessageVoList[2].itemId);
                    if (itemConfigVo != null)
                    {
                        sp_reward_other3.SetActive(false);
                        sp_reward_item3.SetSpriteName(itemConfigVo.icon);
                        lbl_item3_num.SetActive(true);
                        lbl_item3_num.Text = "X" + showItemMessageVoList[2].itemNum;
                    }
                }

                // A fourth entry is opened in ThreeVisitOtherRewardMediator after a one-second
                // one-shot timer, and only then is the state button re-enabled. Exactly three
                // entries re-enable it at once, and five or more also take the immediate path.
                if (showItemMessageVoList.Count == 4)
                {
                    TimerMgr.Ins.AddTimer((args) =>
                    {
                        string welcome = Language.GetTextByLanguageId(52);
                        // Checked when the timer fires rather than when it is scheduled, so the
                        // text reflects the activity state one second later.
                        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null)
                        {
                            welcome = Language.GetTextByLanguageId(1132);
                        }
                        MediatorManager.Ins.GetBaseMediator<ThreeVisitOtherRewardMediator>().OpenWithShowItemMessageVo(showItemMessageVoList[3], welcome, ActivityType.ThreeVisitGrassHouse);

                        SetBtnStateEnable(true);
                    }, 1f, TimerMgr.eTaskType.OneTime, 0f, 0f);
                }
                else
                {
                    SetBtnStateEnable(true);
                }
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(53));
            }
        }
    }

    private void HelpBtnClick(CButton source)
    {
        HelpConfigVo helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(201);//我们101是活动页签和101冲突了，就另外写了的
        if (helpConfigVo != null)
        {
            // The body text comes from HelpManager.threeVisit, and the config entry supplies only
            // the title.
            string message = Singleton<HelpManager>.Ins.threeVisit;
			MediatorManager.Ins.OpenPopUpMediatorOne(message, null, Language.GetTextByLanguageId(1), helpConfigVo.title, 22);
        }
    }
}
