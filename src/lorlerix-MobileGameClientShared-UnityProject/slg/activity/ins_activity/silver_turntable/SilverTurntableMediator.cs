/*
 * Runs the silver turntable panel: eight wheel slots with eight highlight sprites, a spin button
 * that claims a reward (free or for gold), and a progress bar toward the free stage. A press sends
 * the claim request, disables the buttons and sets the spin flag in SilverTurntableData. Update
 * then moves the highlight one slot per frame for INTERVAL_TIME seconds, after which
 * ArrivateTargetIndex slows it and stops it on the slot given by task 1's achieve value. Half a
 * second later ShowItemReward presents SilverTurntableData.curRewardItems, while task updates
 * arriving through the data's delegate refresh the tip, bar and price.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SilverTurntableMediator : BaseMediator {
    private CButton btn_close;
    /// <summary>
    /// Slots 0-6 hold the regular rewards and slot 7 the extra reward; index i pairs with
    /// go_rewardLightArr[i].
    /// </summary>
    private CGameObject[] go_rewardArr;
    /// <summary>
    /// 其他奖励  
    /// </summary>
    private CGameObject goOtherReward;
    private CButton btn_state;
    private CLabel lbl_otherReward_name;
    private CLabel lbl_otherReward_tip;
    private CProgressBar pb_free;
    private CLabel lbl_bgm;
    private CLabel lbl_tip;
    private CSprite sp_gold_image;
    private CLabel lbl_gold_num;
    private CLabel lbl_free_tip;
    /// <summary>
    /// 转盘上用来表现的光圈
    /// </summary>
    private CGameObject[] go_rewardLightArr;
    private InsideActVo curActVo;
    private CLabel lbl_state;
    private CLabel title;
    
 
    public SilverTurntableMediator() {
    }
 
    public override void LoadWin() {
        LoadWinPrefab("panel/slg/activity/ins_activity/silver_turntable/panel_silver_turntable");
    }

    protected override void GetCom() {
        this.btn_close = this.panel.GetCom("(Button)btn_close") as CButton;
        goOtherReward = this.panel.GetCom("(GameObject)goOtherReward");
        btn_state = this.panel.GetCom("(Button)btn_state") as CButton;
        this.pb_free = this.panel.GetCom("(ProgressBar)pb_free") as CProgressBar;
        this.lbl_bgm = this.panel.GetCom("(Label)lbl_bgm") as CLabel;
        this.lbl_otherReward_name = panel.GetCom("(Label)lbl_otherReward_name") as CLabel;
        this.lbl_otherReward_tip = panel.GetCom("(Label)lbl_otherReward_tip") as CLabel;
        this.lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
        this.sp_gold_image = panel.GetCom("(Sprite)sp_gold_image") as CSprite;
        this.lbl_gold_num = panel.GetCom("(Label)lbl_gold_num") as CLabel;
        this.lbl_free_tip = panel.GetCom("(Label)lbl_free_tip") as CLabel;

        this.go_rewardArr = new CGameObject[8];
        this.go_rewardLightArr = new CGameObject[8];
        // Child names are numbered 1 to 8 while the arrays are 0-based, hence i - 1.
        for (int i = 1; i <= 8; i++) {
            go_rewardArr[i - 1] = this.panel.GetCom("(GameObject)go_reward" + i);
            go_rewardLightArr[i - 1] = this.panel.GetCom("(Sprite)sp_rewardLight" + i);
        }
        lbl_state = this.panel.GetCom("(Label)lbl_state") as CLabel;
        title = this.panel.GetCom("(Label)title") as CLabel;
    }
 
    protected override void Init() {
        this.GetCom();

        this.SetFix(32);

        this.btn_close.SetClickDelegate(this.Close);
        btn_state.SetClickDelegate(BtnClickState);
        this.SetMaskActive(true);

        InitDefaultLabel();
    }


    public override void InitFontSettingKorea() {
        this.lbl_tip.FontSize = 18;
        this.lbl_otherReward_name.FontSize = 22;
        this.lbl_otherReward_tip.FontSize = 20;
        this.lbl_state.FontSize = 34;
        this.lbl_bgm.FontSize = 18;
        this.title.FontSize = 30;
        this.lbl_gold_num.FontSize = 18;
        this.lbl_free_tip.FontSize = 18;
    }

    /// <summary>
    /// Subscribes to data updates and fills the wheel. It then calls the update handler once with
    /// no message, so the tip, bar and price reflect the task entries already stored.
    /// </summary>
    protected override void FirstOpen() {
        // A spin disables both buttons, and in this class they are only turned back on here and
        // when ArrivateTargetIndex stops the wheel.
        btn_state.SetEnable(true);
        btn_close.SetEnable(true);
        SilverTurntableData.Ins.UpdateSilverTurntableItemDelegate += UpdateSilverTurntableItem;
        FirstInitUI();
        UpdateSilverTurntableItem(null, ActivityType.SliverTreasury);
    }

    public override void Update(float deltaTime) {
        if (!this.isInit) {
            return;
        }
        // Spin state is kept in SilverTurntableData rather than in this mediator, and this method
        // does not check IsOpen.
        if (SilverTurntableData.Ins.isStartTurnTable) {
            SilverTurntableData.Ins.lastItemStartTime += Time.deltaTime;
            // Fast phase: for the first INTERVAL_TIME seconds (2 by default) the light steps one
            // slot every frame, wrapping from 7 back to 0. After that the slow stop sequence takes
            // over on each frame.
            if (SilverTurntableData.Ins.lastItemStartTime <= SilverTurntableData.Ins.INTERVAL_TIME) {
                if (SilverTurntableData.Ins.cur_index == 7) {
                    TurnToIndex(0);
                } else {
                    TurnToIndex(SilverTurntableData.Ins.cur_index + 1);
                }
            } else {
                if (SilverTurntableData.Ins.cur_index == 7) {
                    ArrivateTargetIndex(0);
                } else {
                    ArrivateTargetIndex(SilverTurntableData.Ins.cur_index + 1);
                }
            }
        }
    }

    private void BtnClickState(CButton resource) {
        RoleMessageVo role_vo = RoleData.Ins.GetCurRole();

        if (role_vo != null) {
            // A value of -1 means there is no activity data, so the press does nothing. A value of
            // 0 means the free stage and claims at once. Any other value asks for that much gold
            // through the consume check, whose callback repeats the free path.
            int consumeGoldNum = GetConsumeGoldNum();
            if (consumeGoldNum != -1) {
                if (consumeGoldNum == 0) {
                    ActivityData.Ins.SendReceiveAward(curActVo.actId, 1);
                    btn_state.SetEnable(false);
                    btn_close.SetEnable(false);
                    // The spin starts as soon as the request is sent. The stop slot is read from
                    // task entry 1 on every frame, so it can still change while the light is
                    // turning.
                    SilverTurntableData.Ins.isStartTurnTable = true;
                } else {
                    string ex_chinese = string.Empty;
                    TipsConfigVo vo = ConfigManager.Ins.Get<TipsConfigVo>(303);
                    if (vo != null) {
                        // Tip 303's text, with the gold cost substituted for %s, becomes the
                        // confirmation message.
                        ex_chinese = vo.text.Replace("%s", consumeGoldNum.ToString());
                    } else {
                        LogUtil.LogError_sys("tips.csv中缺少id为303的项");
                    }

                    MediatorManager.Ins.CheckConsumeItemIsEnough(
                        delegate() {
                            ActivityData.Ins.SendReceiveAward(curActVo.actId, 1);
                            btn_state.SetEnable(false);
                            btn_close.SetEnable(false);
                            SilverTurntableData.Ins.isStartTurnTable = true;
                        }, Const.ITEM_GOLD, consumeGoldNum, ex_chinese, Language.GetTextByLanguageId(1116));
                }
            }
        }
    }

    private void InitDefaultLabel() {
        this.lbl_state.Text = Language.GetTextByLanguageId(1563);  //抽取金银
        title.Text = Language.GetTextByLanguageId(1564);
    }


    /// <summary>
    /// Every slot and the extra-reward holder are cleared before filling, so a repeat call does not
    /// stack item views.
    /// </summary>
    private void FirstInitUI() {
        for (int i = 0; i < go_rewardArr.Length; i++) {
            go_rewardArr[i].ClearItem();
        }
        goOtherReward.ClearItem();
        curActVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.SliverTreasury);
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null) {

            List<int> rewardItemIDs = curActVo.messageVo.curActInsideMessageVo.GetRewardList();
            List<int> rewardItemNums = curActVo.messageVo.curActInsideMessageVo.GetNumberList();
            // Regular rewards are drawn only when the id and count lists have equal length and
            // exactly seven entries, one per slot 0-6; otherwise those slots stay empty.
            if (rewardItemIDs != null && rewardItemIDs.Count == rewardItemNums.Count && rewardItemIDs.Count == go_rewardArr.Length - 1) {
                for (int i = 0; i < rewardItemIDs.Count; i++) {
                    ComponentItemView cell = go_rewardArr[i].AddItem<ComponentItemView>();
                    cell.ShowItem(rewardItemIDs[i], rewardItemNums[i], 0.905f);
                }
            }

            int extraItemID = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.extra_id);
            int extraItemNum = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.extra_number);
            // Slot 7 always shows the extra item. The side panel shows it, without a count, only
            // when both its id and number are non-zero.
            ComponentItemView cell1 = go_rewardArr[7].AddItem<ComponentItemView>();
            cell1.ShowItem(extraItemID, extraItemNum, 0.905f);

            if (extraItemID != 0 & extraItemNum != 0) {
                ComponentItemView cell2 = goOtherReward.AddItem<ComponentItemView>();
                cell2.ShowItem(extraItemID, 0, 0.905f);
            }
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(extraItemID);
            if (itemConfigVo != null) {
                lbl_otherReward_name.Text = itemConfigVo.name;
                lbl_otherReward_tip.Text = itemConfigVo.desc;
            }
            // The bar, tip and price are set only when limit has three '|'-separated fields. Index
            // 1 is the count used for the remaining tip, and index 2 is the bar's goal.
            if (curActVo.messageVo.curActInsideMessageVo.limit.Split('|').Length == 3) {
                int finalProgress = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[2]);
                lbl_bgm.Text = "0" + "/" + finalProgress;
                pb_free.SetValue(0);

                // Without stored entries 0 and 1 the bar stays at 0/goal. If entry 1 already has
                // receiveProgress above zero the bar is shown full; otherwise it shows entry 0's
                // progress against the goal.
                if (SilverTurntableData.Ins.dicInsTaskItem_Vo.ContainsKey(0)) {
                    TaskMessageVo taskFreeMessageVo = SilverTurntableData.Ins.dicInsTaskItem_Vo[0].messageVo;

                    if (taskFreeMessageVo != null) {
                        if (SilverTurntableData.Ins.dicInsTaskItem_Vo.ContainsKey(1)) {
                            TaskMessageVo bgmMessageVo = SilverTurntableData.Ins.dicInsTaskItem_Vo[1].messageVo;
                            if (bgmMessageVo.receiveProgress > 0) {
                                lbl_bgm.Text = finalProgress + "/" + finalProgress;
                                pb_free.SetValue(1);
                            } else {
                                lbl_bgm.Text = taskFreeMessageVo.progress + "/" + finalProgress;
                                pb_free.SetValue(taskFreeMessageVo.progress / finalProgress);
                            }
                        }
                    }
                }


                int limit = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
                float progress = (curActVo.tasks != null && curActVo.tasks.Count > 0) ? curActVo.tasks[0].receiveProgress : 0;
                if (limit - progress < 0) {
                    lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", "0");
                } else {
                    lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (limit - progress).ToString());
                }

                // Price for buy count 0, matching GetConsumeGoldNum when entry 1 is absent.
                int consume_gold_num = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum(0);
                lbl_gold_num.Text = consume_gold_num.ToString();
            }
            
        }
    }

    #region timer
    /// <summary>
    /// 逐个逐个转动
    /// </summary>
    /// <param name="nextIndex"></param>
    public void TurnToIndex(int nextIndex) {
        // Both the current and the next index must lie in 0-7; any other value leaves the light
        // where it is.
        if (nextIndex >= 0 && nextIndex <= 7 && SilverTurntableData.Ins.cur_index >= 0 && SilverTurntableData.Ins.cur_index <= 7) {
            go_rewardLightArr[SilverTurntableData.Ins.cur_index].SetActive(false);
            go_rewardLightArr[nextIndex].SetActive(true);
            SilverTurntableData.Ins.cur_index = nextIndex;
        }
    }
    /// <summary>
    /// 转动到指定位置
    /// </summary>
    /// <param name="nextIndex"></param>
    private void ArrivateTargetIndex(int nextIndex) {
        // Stop sequence. Until the light first lands on the target it moves every third frame, and
        // it sets isFirstGetTarget there; it then moves every eighth frame until it reaches the
        // target again, which makes one more full lap. For example, from 5 with target 2 it goes
        // 6, 7, 0, 1, 2 every third frame, then 3 to 7, 0, 1, 2 every eighth frame, and stops on
        // 2. Nothing moves while entry 1 is absent.
        if (SilverTurntableData.Ins.dicInsTaskItem_Vo.Count > 0 && SilverTurntableData.Ins.dicInsTaskItem_Vo.ContainsKey(1)) {
            int targetIndex = SilverTurntableData.Ins.dicInsTaskItem_Vo[1].messageVo.achieve;
            if (nextIndex >= 0 && nextIndex <= 7 && SilverTurntableData.Ins.cur_index >= 0 && SilverTurntableData.Ins.cur_index <= 7) {
                if (SilverTurntableData.Ins.isFirstGetTarget) {
                    if (Time.frameCount % 8 == 0) {
                        if (targetIndex == nextIndex) {
                            go_rewardLightArr[SilverTurntableData.Ins.cur_index].SetActive(false);
                            go_rewardLightArr[nextIndex].SetActive(true);
                            SilverTurntableData.Ins.cur_index = nextIndex;
                            //停止摆锤转动
                            btn_state.SetEnable(true);
                            btn_close.SetEnable(true);
                            // Stopping clears the spin flags and the elapsed time, so the next
                            // press starts again from the fast phase. cur_index keeps the stop
                            // slot, which ShowItemReward reads 0.5 seconds later.
                            SilverTurntableData.Ins.isStartTurnTable = false;
                            SilverTurntableData.Ins.isFirstGetTarget = false;
                            SilverTurntableData.Ins.lastItemStartTime = 0;

                            TimerMgr.Ins.AddTimer(delegate (object[] args) {
                                this.ShowItemReward();
                            }, 0.5f);
                        } else {
                            go_rewardLightArr[SilverTurntableData.Ins.cur_index].SetActive(false);
                            go_rewardLightArr[nextIndex].SetActive(true);
                            SilverTurntableData.Ins.cur_index = nextIndex;
                        }

                    }
                } else {
                    if (Time.frameCount % 3 == 0) {
                        if (targetIndex == nextIndex) {
                            SilverTurntableData.Ins.isFirstGetTarget = true;
                        }
                        go_rewardLightArr[SilverTurntableData.Ins.cur_index].SetActive(false);
                        go_rewardLightArr[nextIndex].SetActive(true);
                        SilverTurntableData.Ins.cur_index = nextIndex;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles each stored reward item in turn. An id that divided by 1,000,000 equals 2 is queued
    /// as a general with id itemId / 100; for example, 2012345 gives 20123. Other items open the
    /// extra-reward view when the light stopped on slot 7, or an item tip otherwise. The recruit
    /// panel opens once after the loop if any general was queued.
    /// </summary>
    private void ShowItemReward() {
        bool isShowGeneral = false;
        if (SilverTurntableData.Ins.curRewardItems != null) {
            foreach (ShowItemMessageVo vo in SilverTurntableData.Ins.curRewardItems) {
                if (vo.itemId / 1000000 == 2) {
                    MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(vo.itemId / 100);
                    isShowGeneral = true;
                } else if(SilverTurntableData.Ins.cur_index == 7) {
                    if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null) {
                        string otherDesc = Language.GetTextByLanguageId(1136);
                        MediatorManager.Ins.GetBaseMediator<ThreeVisitOtherRewardMediator>().OpenWithShowItemMessageVo(vo, otherDesc, ActivityType.SliverTreasury);
                    }
                } else {
                    MediatorManager.Ins.OpenTipItemMediator(vo.itemId, vo.itemNum); 
                }
            }

            if (isShowGeneral) {
                MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
            }
        }
    }

    #endregion


    /// <summary>
    /// Both arguments are ignored: the handler always rebuilds the tip, bar and price from curActVo
    /// and the stored entries 0 and 1, which is why FirstOpen can call it with null.
    /// </summary>
    private void UpdateSilverTurntableItem(TaskMessageVo messageVo,ActivityType type) {
        //更新界面title
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null) {
            // Remaining count as in FirstInitUI: limit field 1 minus the first task's
            // receiveProgress, shown as 0 when negative.
            int limit = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
            if (limit - curActVo.tasks[0].receiveProgress < 0) {
                lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", "0");
            } else {
                lbl_tip.Text = InsideActivityData.Ins.GetDesString(curActVo.messageVo.id).Replace("%s2", (limit - curActVo.tasks[0].receiveProgress).ToString());
            }
        }

        //更新抽取进度
        if (SilverTurntableData.Ins.dicInsTaskItem_Vo.Count > 0 && SilverTurntableData.Ins.dicInsTaskItem_Vo.ContainsKey(0)) {
            TaskMessageVo taskFreeMessageVo = SilverTurntableData.Ins.dicInsTaskItem_Vo[0].messageVo;
            if (taskFreeMessageVo != null && curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null) {
                int finalProgress = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[2]);
                int bgmGoal = GameUtil.IntParse(curActVo.messageVo.curActInsideMessageVo.limit.Split('|')[1]);
                if (SilverTurntableData.Ins.dicInsTaskItem_Vo.ContainsKey(1)) {
                    TaskMessageVo bgmMessageVo = SilverTurntableData.Ins.dicInsTaskItem_Vo[1].messageVo;
                    // If entry 0's receiveProgress is at or above limit field 1, the bar is full.
                    // Otherwise, once entry 1's receiveProgress is above zero, the value is that
                    // times the goal plus entry 0's progress; for example, 1 × 10 + 3 shows 13/10
                    // with bar value 1.3. With neither, entry 0's progress is shown against the
                    // goal.
                    if (taskFreeMessageVo.receiveProgress >= bgmGoal) {
                        lbl_bgm.Text = finalProgress + "/" + finalProgress;
                        pb_free.SetValue(1);
                    } else if (bgmMessageVo.receiveProgress > 0) {
                        //免费阶段bgm的进度 = 免费阶段币的进度 + 免费阶段bn的进度
                        int bgmProgress = (int)(bgmMessageVo.receiveProgress * finalProgress + taskFreeMessageVo.progress);
                        lbl_bgm.Text = bgmProgress + "/" + finalProgress;
                        pb_free.SetValue(bgmProgress / (float)finalProgress);
                    } else {
                        lbl_bgm.Text = taskFreeMessageVo.progress + "/" + finalProgress;
                        pb_free.SetValue(taskFreeMessageVo.progress / finalProgress);
                    }

                    // Entry 1's receiveProgress above zero marks the free stage: the gold icon is
                    // hidden and the free tip shown in green. Otherwise the price for a buy count
                    // equal to entry 1's progress is displayed.
                    if (bgmMessageVo.receiveProgress > 0) {
                        sp_gold_image.SetActive(false);
                        lbl_free_tip.SetActive(true);
                        lbl_free_tip.SetColor(Const.greenTextColor);
                    } else {
                        sp_gold_image.SetActive(true);
                        lbl_free_tip.SetActive(false);
                        int consume_gold_num = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)bgmMessageVo.progress);
                        lbl_gold_num.Text = consume_gold_num.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取消耗的金币数量
    /// </summary>
    /// <returns>0表示处于免费阶段，-1表示没有活动数据</returns>
    private int GetConsumeGoldNum() {
        // Uses the same entry-1 rule as UpdateSilverTurntableItem, so the price shown and the
        // price charged come from the same buy count.
        int consume_gold_num = -1;
        if (curActVo != null && curActVo.messageVo != null && curActVo.messageVo.curActInsideMessageVo != null) {
            if (SilverTurntableData.Ins.dicInsTaskItem_Vo.ContainsKey(1)) {
                TaskMessageVo bgmMessageVo = SilverTurntableData.Ins.dicInsTaskItem_Vo[1].messageVo;
                if (bgmMessageVo.receiveProgress > 0) {
                    consume_gold_num = 0;
                } else {
                    consume_gold_num = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum((int)bgmMessageVo.progress);
                }
            } else {
                consume_gold_num = curActVo.messageVo.curActInsideMessageVo.GetCost1ByBuyNum(0);
            }
        }

        return consume_gold_num;
    }
}
