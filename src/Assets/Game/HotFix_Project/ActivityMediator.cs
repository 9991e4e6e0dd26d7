/*
 * Runs the operations-activity window. It has a left-hand list of activity tags and one content
 * layout for each activity UI type: accumulate, rank, limited shop, daily keep-recharge, repeat
 * recharge and gift code. Opening the window rebuilds the tag list and selects the first activity.
 * A selection refreshes the tag highlight, then the matching layout, and only then records
 * curActivityId. Every layout reads from DBOActivityData through GetActivityTaskList, which merges
 * reward configs with server task records by 1-based taskId. Data-layer delegates subscribed in
 * FirstOpen push task changes, which refresh rows looked up by taskId and refresh tag red points,
 * while Update ticks the countdown every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityMediator : BaseMediator
{
    /// <summary>
    /// Id of the activity whose tag is highlighted and whose layout is shown, with 0 meaning none
    /// is selected. Task handlers compare incoming ids against it. It is set only after the tag and
    /// panel refresh, so RefreshActivityTagUI can still use the old value to clear the previous
    /// highlight.
    /// </summary>
    private int curActivityId;

    /// <summary>
    /// Plain accessor: assigning through it changes no highlight or layout, unlike
    /// RefreshCurActivityTypeUI.
    /// </summary>
    public int CurActivityID
    {
        get
        {
            return this.curActivityId;
        }
        set
        {
            this.curActivityId = value;
        }
    }

    private CButton btn_close;
    private CSprite sp_accumulate_bg;
    private CSprite sp_shop_bg;
    private CSprite sp_keepTopUp_bg;
    /// <summary>
    /// Anchor transform for the UI effect started in Init.
    /// </summary>
    private CGameObject go_effect_pos;
    private CSprite sp_repeatTopUp_bg;

    private CScrollPanel spl_activityType;
    /// <summary>
    /// Tag rows keyed by activity id, rebuilt together with spl_activityType. They are used to move
    /// the selection highlight and to refresh red points when task data arrives. Dictionary.Add
    /// throws on a duplicate actId.
    /// </summary>
    private Dictionary<int, ComponentActivityTagItem> dicActivityTagItem = new Dictionary<int, ComponentActivityTagItem>();


    //累计活动
    private CGameObject go_accumulateType;
    /// <summary>
    /// Accumulate and rank rows keyed by task id, so a single task update can find its row. The
    /// dictionary is cleared whenever the list is rebuilt.
    /// </summary>
    private Dictionary<int, ComponentActivityAccumulateView> dicActivityAccumulateItem = new Dictionary<int, ComponentActivityAccumulateView>();
    private CButton btn_rank_look;
    private CLabel lbl_btn_rank_look;
    private CLabel lbl_myRank;
    private CScrollPanel spl_accumulate_items;
    private CLabel lbl_accumulate_Title;
    private CLabel lbl_accumulate_tip;


    //限时商店
    private CGameObject go_shopType;
    private CScrollPanel spl_shop_items;
    private CLabel lbl_shop_Title;
    private CLabel lbl_shop_tip;
    /// <summary>
    /// Shop rows keyed by task id, rebuilt in UpdateShopActivity and looked up by
    /// UpdateShopActivityTask.
    /// </summary>
    private Dictionary<int, ComponentActivityShopView> dicActivityShopItem = new Dictionary<int, ComponentActivityShopView>();


    //每日累计充值
    private CGameObject go_keepTopUpType;
    private CGrid gd_item1;
    private CGrid gd_item2;
    /// <summary>
    /// Keep-recharge tier cells from both grids, keyed by reward-config task id. The final task is
    /// not in here; btn_keepTopUp_look stands for it.
    /// </summary>
    private Dictionary<int, ComponentActivityKeepTopUpItem> dicActivityKeepTopUpItem = new Dictionary<int, ComponentActivityKeepTopUpItem>();
    private CLabel lbl_keepTopUp_Title;
    private CLabel lbl_keepTopUp_tip;
    private CLabel lbl_keepTopUp_TipTop;
    private CLabel lbl_keepTopUp_TipDown;
    private CButton btn_keepTopUp_look;
    private CLabel lbl_keepTopUp_look;

    //重复累计充值
    private CGameObject go_repeatTopUpType;
    /// <summary>
    /// Holds the single reward icon that UpdateRepeatTopUpActivity shows in the repeat-recharge
    /// layout.
    /// </summary>
    private CGameObject go_keepTopUp_item;
    private CProgressBar pb_repeatTopUp_progress;
    private CLabel lbl_repeatTopUp_progress;
    private CButton btn_repeatTopUp;
    private CLabel lbl_btn_repeatTopUp;
    private CLabel lbl_tip_num;
    private CLabel lbl_today_num;
    private CLabel lbl_today_count;
    private CLabel lbl_repeatTopUp_Title;
    private CLabel lbl_repeatTopUp_tip;

    private CGameObject go_giftBagCodeType;
    private CButton btn_giftBagCode;
    private CInput input_code_num;
    private CLabel lbl_code_input;
    private CSprite sp_player_icon;
    /// <summary>
    /// Shared by every layout. RefreshActivityPanelUI moves it for each layout and hides it for
    /// gift code.
    /// </summary>
    private CLabel lbl_time;
    private CLabel lbl_countDown;
    private CLabel lbl_title;
    private CLabel lbl_keepTopUp_TipTop_left;
    private CLabel lbl_keepTopUp_TipTop_Right;
    private CLabel lbl_super_gift;
    private CLabel lbl_input_giftcode;
    private CLabel lbl_tip;
    private CLabel lbl_get;
    private CLabel lbl_today_tip;
    private CLabel lbl_code;

    public ActivityMediator() : base()
    {

    }

    public override void LoadWin()
    {
        // GetCom looks up widgets by their names inside this prefab.
        this.LoadWinPrefab("panel/slg/activity/dbo_activity/panel_activity");
    }

    protected override void GetCom()
    {
        // Each lookup uses a "(Type)name" key. The as cast yields null when the component found is
        // of another type, so a renamed or retyped widget only fails later, at first use.
        this.btn_close = this.panel.GetCom("(Button)btn_close") as CButton;
        this.sp_accumulate_bg = this.panel.GetCom("(Sprite)sp_accumulate_bg") as CSprite;
        this.sp_shop_bg = this.panel.GetCom("(Sprite)sp_shop_bg") as CSprite;
        this.sp_keepTopUp_bg = this.panel.GetCom("(Sprite)sp_keepTopUp_bg") as CSprite;
        this.go_effect_pos = this.panel.GetCom("(GameObject)go_effect_pos");
        this.sp_repeatTopUp_bg = this.panel.GetCom("(Sprite)sp_repeatTopUp_bg") as CSprite;
        this.spl_activityType = this.panel.GetCom("(ScrollPanel)spl_activityType") as CScrollPanel;
        this.go_accumulateType = this.panel.GetCom("(GameObject)go_accumulateType");
        this.btn_rank_look = this.panel.GetCom("(Button)btn_rank_look") as CButton;
        this.lbl_btn_rank_look = this.panel.GetCom("(Label)lbl_btn_rank_look") as CLabel;
        this.lbl_myRank = this.panel.GetCom("(Label)lbl_myRank") as CLabel;
        this.spl_accumulate_items = this.panel.GetCom("(ScrollPanel)spl_accumulate_items") as CScrollPanel;
        this.lbl_accumulate_Title = this.panel.GetCom("(Label)lbl_accumulate_Title") as CLabel;
        this.lbl_accumulate_tip = this.panel.GetCom("(Label)lbl_accumulate_tip") as CLabel;
        this.go_shopType = this.panel.GetCom("(GameObject)go_shopType");
        this.spl_shop_items = this.panel.GetCom("(ScrollPanel)spl_shop_items") as CScrollPanel;
        this.lbl_shop_Title = this.panel.GetCom("(Label)lbl_shop_Title") as CLabel;
        this.lbl_shop_tip = this.panel.GetCom("(Label)lbl_shop_tip") as CLabel;
        this.go_keepTopUpType = this.panel.GetCom("(GameObject)go_keepTopUpType");
        this.lbl_keepTopUp_Title = this.panel.GetCom("(Label)lbl_keepTopUp_Title") as CLabel;
        this.lbl_keepTopUp_tip = this.panel.GetCom("(Label)lbl_keepTopUp_tip") as CLabel;
        this.lbl_keepTopUp_TipTop = this.panel.GetCom("(Label)lbl_keepTopUp_TipTop") as CLabel;
        this.lbl_keepTopUp_TipDown = this.panel.GetCom("(Label)lbl_keepTopUp_TipDown") as CLabel;
        this.btn_keepTopUp_look = this.panel.GetCom("(Button)btn_keepTopUp_look") as CButton;
        this.lbl_keepTopUp_look = this.panel.GetCom("(Label)lbl_keepTopUp_look") as CLabel;
        this.go_repeatTopUpType = this.panel.GetCom("(GameObject)go_repeatTopUpType");
        this.go_keepTopUp_item = this.panel.GetCom("(GameObject)go_keepTopUp_item");
        this.pb_repeatTopUp_progress = this.panel.GetCom("(ProgressBar)pb_repeatTopUp_progress") as CProgressBar;
        this.lbl_repeatTopUp_progress = this.panel.GetCom("(Label)lbl_repeatTopUp_progress") as CLabel;
        this.btn_repeatTopUp = this.panel.GetCom("(Button)btn_repeatTopUp") as CButton;
        this.lbl_btn_repeatTopUp = this.panel.GetCom("(Label)lbl_btn_repeatTopUp") as CLabel;
        this.lbl_tip_num = this.panel.GetCom("(Label)lbl_tip_num") as CLabel;
        this.lbl_today_num = this.panel.GetCom("(Label)lbl_today_num") as CLabel;
        this.lbl_today_count = this.panel.GetCom("(Label)lbl_today_count") as CLabel;
        this.lbl_repeatTopUp_Title = this.panel.GetCom("(Label)lbl_repeatTopUp_Title") as CLabel;
        this.lbl_repeatTopUp_tip = this.panel.GetCom("(Label)lbl_repeatTopUp_tip") as CLabel;
        this.go_giftBagCodeType = this.panel.GetCom("(GameObject)go_giftBagCodeType");
        this.btn_giftBagCode = this.panel.GetCom("(Button)btn_giftBagCode") as CButton;
        this.input_code_num = this.panel.GetCom("(Input)input_code_num") as CInput;
        this.lbl_code_input = this.panel.GetCom("(Label)lbl_code_input") as CLabel;
        this.sp_player_icon = this.panel.GetCom("(Sprite)sp_player_icon") as CSprite;
        this.gd_item1 = this.panel.GetCom("(Grid)gd_item1") as CGrid;
        this.gd_item2 = this.panel.GetCom("(Grid)gd_item2") as CGrid;
        this.lbl_time = this.panel.GetCom("(Label)lbl_time") as CLabel;
        this.lbl_countDown = this.panel.GetCom("(Label)lbl_countDown") as CLabel;
        this.lbl_title = this.panel.GetCom("(Label)lbl_title") as CLabel;
        this.lbl_keepTopUp_TipTop_left = this.panel.GetCom("(Label)lbl_keepTopUp_TipTop_left") as CLabel;
        this.lbl_keepTopUp_TipTop_Right = this.panel.GetCom("(Label)lbl_keepTopUp_TipTop_Right") as CLabel;
        this.lbl_super_gift = this.panel.GetCom("(Label)lbl_super_gift") as CLabel;
        this.lbl_input_giftcode = this.panel.GetCom("(Label)lbl_input_giftcode") as CLabel;
        this.lbl_tip = this.panel.GetCom("(Label)lbl_tip") as CLabel;
        this.lbl_get = this.panel.GetCom("(Label)lbl_get") as CLabel;
        this.lbl_today_tip = this.panel.GetCom("(Label)lbl_today_tip") as CLabel;
        this.lbl_code = this.panel.GetCom("(Label)lbl_code") as CLabel;
    }

    protected override void Init()
    {
        // Components must be resolved before the click bindings and caption texts below touch
        // them.
        this.GetCom();
        this.SetFix(24);
        this.btn_close.SetClickDelegate(Close);
        this.btn_repeatTopUp.SetClickDelegate(BtnClickRepeatTopUp);
        this.btn_keepTopUp_look.SetClickDelegate(BtnClickKeepTopUpLook);
        this.btn_giftBagCode.SetClickDelegate(BtnClickGiftBagCode);
        this.btn_rank_look.SetClickDelegate(BtnClickRankLook);

        // Starts the UI effect once, anchored at go_effect_pos and passed the keep-recharge
        // background widget; layout switches do not restart it.
        EffectManager.Ins.PlayUiEffect("lianxuchongzhi", go_effect_pos.tf, sp_keepTopUp_bg.GetWidget(), 0f, true);

        // Static captions are set once from language ids here. Per-activity texts are written by
        // the refresh methods.
        this.lbl_title.Text = Language.GetTextByLanguageId(1014);
        this.lbl_keepTopUp_TipTop_left.Text = Language.GetTextByLanguageId(1015);
        this.lbl_keepTopUp_TipTop_Right.Text = Language.GetTextByLanguageId(1016);
        this.lbl_super_gift.Text = Language.GetTextByLanguageId(1017);
        this.lbl_input_giftcode.Text = Language.GetTextByLanguageId(1018);
        this.lbl_tip.Text = Language.GetTextByLanguageId(1019);
        this.lbl_get.Text = Language.GetTextByLanguageId(1020);
        this.lbl_today_tip.Text = Language.GetTextByLanguageId(1021);
        this.lbl_code.Text = Language.GetTextByLanguageId(1022);
    }

    #region override Event

    public override void InitFontSettingKorea()
    {
        // Fixed font sizes that replace the prefab sizes for the Korean font setting, grouped like
        // the fields: header, rank, accumulate, shop, keep-recharge, repeat recharge and gift
        // code.
        lbl_title.FontSize = 28;
        lbl_time.FontSize = 18;
        lbl_countDown.FontSize = 18;


        lbl_btn_rank_look.FontSize = 26;
        lbl_myRank.FontSize = 22;


        lbl_accumulate_Title.FontSize = 58;
        lbl_accumulate_tip.FontSize = 20;


        lbl_shop_Title.FontSize = 58;
        lbl_shop_tip.FontSize = 20;


        lbl_keepTopUp_Title.FontSize = 58;
        lbl_keepTopUp_tip.FontSize = 16;
        lbl_keepTopUp_look.FontSize = 16;
        lbl_keepTopUp_TipTop.FontSize = 30;
        lbl_keepTopUp_TipTop_left.FontSize = 20;
        lbl_keepTopUp_TipTop_Right.FontSize = 20;
        lbl_keepTopUp_TipDown.FontSize = 30;
        lbl_super_gift.FontSize = 20;


        lbl_repeatTopUp_progress.FontSize = 13;
        lbl_btn_repeatTopUp.FontSize = 28;
        lbl_tip.FontSize = 18;
        lbl_tip_num.FontSize = 18;
        lbl_get.FontSize = 18;
        lbl_today_tip.FontSize = 18;
        lbl_today_num.FontSize = 18;
        lbl_today_count.FontSize = 18;
        lbl_repeatTopUp_Title.FontSize = 58;
        lbl_repeatTopUp_tip.FontSize = 20;

        lbl_input_giftcode.FontSize = 24;
        lbl_code.FontSize = 34;
        lbl_code_input.FontSize = 18;
    }

    protected override void FirstOpen()
    {
        // Hooks data-layer notifications to the handlers below. The accumulate, keep-recharge and
        // shop handlers change rows only for curActivityId. The accumulate and keep-recharge
        // handlers still refresh the tag red point of whichever activity changed.
        DBOActivityData.Ins.updateAccumulateActivityTaskDelegate += UpdateAccumulateActivityTask;
        DBOActivityData.Ins.updateRepeatTopUpActivityDelegate += UpdateRepeatTopUpActivity;
        DBOActivityData.Ins.updateKeepActivityTaskDelegate += UpdateKeepTaskActivityTask;
        DBOActivityData.Ins.updateShopActivityTaskDelegate += UpdateShopActivityTask;
        RankData.Ins.UpdateActivityMyRankDelegate += UpdateActivityMyRank;
    }

    public override void Open()
    {
        // base.Open runs first, then the tag list is rebuilt. The rebuild resets the selection to
        // the first activity on every open.
        base.Open();
        this.RefreshActivityTagsListUI();
    }

    #endregion

    /// <summary>
    /// Because Open has already rebuilt the list and selected the first activity, the comparison
    /// below is made against that first id when the list is non-empty. Asking for the first
    /// activity adds nothing, any other existing id switches to it, and an id without data leaves
    /// the first one shown.
    /// </summary>
    public void OpenUI(int activityId)
    {
        Open();
        if (activityId != curActivityId)
        {
            DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityId);
            if (dboActVo != null)
            {
                RefreshActivityTagUI(activityId);
                RefreshActivityPanelUI(activityId);
                // Recorded after both refreshes because RefreshActivityTagUI needs the previous id
                // to turn its highlight off.
                curActivityId = activityId;
            }
        }
    }

    public override void Update(float deltaTime)
    {
        // Nothing runs before Init has resolved the components or while the window is closed.
        if (!this.isInit)
        {
            return;
        }

        if (!IsOpen)
        {
            return;
        }

        // The countdown label is rewritten every frame for every type except gift code, whose
        // layout hides lbl_time.
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(curActivityId);
        if (dboActVo != null && dboActVo.messageVo != null &&
            dboActVo.messageVo.uiType != AActivityType.GiftBagCode)
        {
            int offsetSeconds = WorldData.Ins.GetDeltaTime(dboActVo.messageVo.stopTime);
            // Once the remaining seconds reach zero or below, the label is no longer rewritten and
            // keeps its last text.
            if (offsetSeconds > 0)
            {
                this.lbl_countDown.Text = GameUtil.GetTimeStringWithDay((int)offsetSeconds);
            }
        }
    }


    //反复充值btn
    private void BtnClickRepeatTopUp(CButton resource)
    {
        // Uses the same claimable count as UpdateRepeatTopUpActivity, so the action matches the
        // button text. For example, progress 3 with receiveProgress 1 leaves 2, and a claim is
        // sent. At 0 or below, the recharge window opens instead.
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(curActivityId);
        if (dboActVo != null)
        {
            int progress = 0;
            if (dboActVo.tasks != null && dboActVo.tasks.Count > 0)
            {
                progress = (int)dboActVo.tasks[0].progress - (int)dboActVo.tasks[0].receiveProgress;
            }

            if (progress > 0)
            {
                //领取
                if (dboActVo.messageVo != null && dboActVo.messageVo.rewardConfigs != null && dboActVo.messageVo.rewardConfigs.Count > 0
                    && dboActVo.messageVo.rewardConfigs[0].ids != null && dboActVo.messageVo.rewardConfigs[0].ids.Length > 0)
                {
                    // Only the first reward config is read by this layout, so the claim is made
                    // for its task id.
                    int taskId = dboActVo.messageVo.rewardConfigs[0].taskId;
                    ActivityData.Ins.SendReceiveAward(curActivityId, taskId);
                }
            }
            else
            {
                //立即充值
                MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
            }
        }
    }
    //每日累计充值查看
    private void BtnClickKeepTopUpLook(CButton resource)
    {
        // The last entry of the task list is the final reward. When every reward config has a
        // server record, the two counts match and the button acts on that last task. If it is
        // already received (receiveProgress 1), it only logs. If it is reached (progress 1), it
        // sends a claim; otherwise it logs. With fewer records it opens ActivityRewardMediator.
        // Example: 8 configs and 5 records opens the reward window. With 8 records and the final
        // task at progress 1, receiveProgress 0, a claim is sent.
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(curActivityId);
        if (dboActVo != null)
        {
            List<ActTaskVo> actTaskVoList = GetActivityTaskList(curActivityId);
            if (actTaskVoList != null)
            {
                int taskCount = dboActVo.tasks.Count;
                if (actTaskVoList.Count == taskCount && actTaskVoList[taskCount - 1].messageVo != null)
                {
                    if (actTaskVoList[taskCount - 1].messageVo.receiveProgress == 1)
                    {
                        LogUtil.Log_soltenor("已经领取");
                    }
                    else if (actTaskVoList[taskCount - 1].messageVo.progress == 1)
                    {
                        //领取
                        ActivityData.Ins.SendReceiveAward(curActivityId, actTaskVoList[taskCount - 1].taskId);
                    }
                    else
                    {
                        LogUtil.Log_soltenor("未达成");
                    }
                }
                else
                {
                    //没有任务进度就是查看
                    MediatorManager.Ins.GetBaseMediator<ActivityRewardMediator>().Open();
                }
            }
        }
    }
    //礼包获取按钮
    private void BtnClickGiftBagCode(CButton resource)
    {
        // The typed code is sent as entered, together with the current activity id.
        string cdk = input_code_num.Text;
        ActivityData.Ins.SendcdkReq(curActivityId, cdk);
    }
    //排行榜查看
    void BtnClickRankLook(CButton resource)
    {
        // Only rank activities respond. The activity id is stored in RankData before
        // RankActivityMediator receives the activity's actType cast to RankTagType.
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(curActivityId);
        if (dboActVo == null || dboActVo.messageVo == null)
        {
            return;
        }
        if (dboActVo.messageVo.uiType == AActivityType.Rank)
        {
            RankData.Ins.rankActivityId = curActivityId;
            MediatorManager.Ins.GetBaseMediator<RankActivityMediator>().SetCurEFunctionType((RankTagType)dboActVo.messageVo.actType);
        }
    }





    //刷新左侧活动类型UI + 进入活动面板
    public void RefreshActivityTagsListUI()
    {
        // Rebuilds the tag rows from scratch and selects the first activity. A null or empty
        // activity list leaves the old rows and the old selection untouched.
        List<DBOActVo> dboActVoList = DBOActivityData.Ins.GetOperationActivityList();
        if (dboActVoList != null && dboActVoList.Count > 0)
        {
            this.spl_activityType.ClearItem();
            this.dicActivityTagItem.Clear();
            // Resetting to 0 forces the selection below to run even if the first activity was
            // already current. It also tells RefreshActivityTagUI there is no previous highlight
            // to clear.
            curActivityId = 0;
            for (int i = 0; i < dboActVoList.Count; i++)
            {
                ComponentActivityTagItem item = this.spl_activityType.AddItem<ComponentActivityTagItem>();
                // Registered before the selection step, so on the first pass the first row is
                // already in the dictionary and can receive its highlight.
                this.dicActivityTagItem.Add(dboActVoList[i].actId, item);
                // After a successful selection curActivityId is non-zero, and later passes skip
                // this step. If the first id has no data, curActivityId stays 0 and the same
                // attempt repeats on each pass without effect.
                if (curActivityId == 0)
                {
                    this.RefreshCurActivityTypeUI(dboActVoList[0].actId);
                }
                item.UpdateUI(dboActVoList[i]);
            }
            // Lays out the rows once all of them are added.
            this.spl_activityType.Reposition(true);
        }
    }

    //刷新活动类型+活动UI
    public void RefreshCurActivityTypeUI(int activityId)
    {
        // Selection entry used for the first activity in RefreshActivityTagsListUI. Reselecting
        // the current activity, or an id with no data, changes nothing.
        if (activityId != curActivityId)
        {
            DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityId);
            if (dboActVo != null)
            {
                RefreshActivityTagUI(activityId);
                RefreshActivityPanelUI(activityId);
                curActivityId = activityId;
            }
        }
    }

    //刷新左侧活动类型选中UI
    void RefreshActivityTagUI(int activityId)
    {
        // When something was selected before, its icon is turned off first. Both branches then
        // turn on the new tag. Ids with no row in dicActivityTagItem are skipped without error.
        if (curActivityId != 0)
        {
            if (this.dicActivityTagItem.ContainsKey(this.curActivityId))
            {
                //预先关闭选择状态【设置标记位】
                this.dicActivityTagItem[this.curActivityId].RefreshSelectIconShow(false);
            }
            if (this.dicActivityTagItem.ContainsKey(activityId))
            {
                this.dicActivityTagItem[activityId].RefreshSelectIconShow(true);
            }
        }
        else
        {
            if (this.dicActivityTagItem.ContainsKey(activityId))
            {
                this.dicActivityTagItem[activityId].RefreshSelectIconShow(true);
            }
        }
    }

    //刷新活动面板
    void RefreshActivityPanelUI(int activityId)
    {
        // Activates the root that matches the activity's uiType, hides the other four roots, then
        // fills the visible one. Every branch sets all five roots explicitly, so a switch between
        // any two types leaves no old layout visible. An unknown uiType only logs and leaves the
        // previous layout on screen.
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityId);
        if (dboActVo == null || dboActVo.messageVo == null)
        {
            return;
        }

        if (dboActVo.messageVo.uiType == AActivityType.Accumulate)
        {
            this.go_accumulateType.SetActive(true);
            this.btn_rank_look.SetActive(false);
            this.go_shopType.SetActive(false);
            this.go_keepTopUpType.SetActive(false);
            this.go_repeatTopUpType.SetActive(false);
            this.go_giftBagCodeType.SetActive(false);

            lbl_accumulate_Title.Text = dboActVo.messageVo.name;
            // The time label sits at (250, 90) for this and most layouts. Only the keep-recharge
            // layout moves it, to (-200, -270).
            lbl_time.Position = new Vector2(250, 90);
            lbl_time.SetActive(true);

            List<ActTaskVo> actTaskVoList = GetActivityTaskList(activityId);
            this.UpdateAccumulateActivity(actTaskVoList, activityId);
        }
        else if (dboActVo.messageVo.uiType == AActivityType.LimitShop)
        {
            this.go_shopType.SetActive(true);
            this.go_accumulateType.SetActive(false);
            this.go_keepTopUpType.SetActive(false);
            this.go_repeatTopUpType.SetActive(false);
            this.go_giftBagCodeType.SetActive(false);

            lbl_shop_Title.Text = dboActVo.messageVo.name;
            lbl_time.Position = new Vector2(250, 90);
            lbl_time.SetActive(true);

            List<ActTaskVo> actTaskVoList = GetActivityTaskList(activityId);
            this.UpdateShopActivity(actTaskVoList, activityId);
        }
        else if (dboActVo.messageVo.uiType == AActivityType.KeepRecharge)
        {
            this.go_keepTopUpType.SetActive(true);
            this.go_shopType.SetActive(false);
            this.go_accumulateType.SetActive(false);
            this.go_repeatTopUpType.SetActive(false);
            this.go_giftBagCodeType.SetActive(false);


            lbl_keepTopUp_Title.Text = dboActVo.messageVo.name;
            // The keep-recharge layout places the shared time label lower left, at (-200, -270).
            lbl_time.Position = new Vector2(-200, -270);
            lbl_time.SetActive(true);

            List<ActTaskVo> actTaskVoList = GetActivityTaskList(activityId);
            this.UpdateKeepTopUpActivity(actTaskVoList, activityId);
        }
        else if (dboActVo.messageVo.uiType == AActivityType.RepeatRecharge)
        {
            this.go_repeatTopUpType.SetActive(true);
            this.go_keepTopUpType.SetActive(false);
            this.go_shopType.SetActive(false);
            this.go_accumulateType.SetActive(false);
            this.go_giftBagCodeType.SetActive(false);

            lbl_repeatTopUp_Title.Text = dboActVo.messageVo.name;
            lbl_time.Position = new Vector2(250, 90);
            lbl_time.SetActive(true);

            this.UpdateRepeatTopUpActivity(activityId);
        }
        else if (dboActVo.messageVo.uiType == AActivityType.GiftBagCode)
        {
            this.go_giftBagCodeType.SetActive(true);
            this.go_repeatTopUpType.SetActive(false);
            this.go_keepTopUpType.SetActive(false);
            this.go_shopType.SetActive(false);
            this.go_accumulateType.SetActive(false);

            lbl_time.Position = new Vector2(250, 90);
            // Gift code has no end-time display. The position is still reset, so the next layout
            // starts from the usual spot.
            lbl_time.SetActive(false);
        }
        else if (dboActVo.messageVo.uiType == AActivityType.Rank)
        {
            // Rank reuses the accumulate layout and adds the rank button. isGetRankItemsData is
            // cleared before the meta request goes out. lbl_myRank is filled later by
            // UpdateActivityMyRank, when RankData raises its delegate.
            this.go_accumulateType.SetActive(true);
            this.btn_rank_look.SetActive(true);

            RankData.Ins.isGetRankItemsData = false;
            RankData.Ins.SendGetRankMetaReq(dboActVo.messageVo.actType, activityId);

            this.go_shopType.SetActive(false);
            this.go_keepTopUpType.SetActive(false);
            this.go_repeatTopUpType.SetActive(false);
            this.go_giftBagCodeType.SetActive(false);

            lbl_accumulate_Title.Text = dboActVo.messageVo.name;
            lbl_time.Position = new Vector2(250, 90);
            lbl_time.SetActive(true);

            List<ActTaskVo> actTaskVoList = GetActivityTaskList(activityId);
            this.UpdateAccumulateActivity(actTaskVoList, activityId);
        }
        else
        {
            // Unhandled types only produce a log line.
            LogUtil.Log_soltenor("没有此运营活动的类型:" + dboActVo.messageVo.uiType);
        }
    }

    //获取活动得任务list
    public List<ActTaskVo> GetActivityTaskList(int activityID)
    {
        // Builds one ActTaskVo per reward config, in config order, each starting with an empty
        // TaskMessageVo. Server records are then placed at index taskId - 1, so config order must
        // match the 1-based task ids. Example: with 3 configs and records for taskId 1 and 3,
        // positions 0 and 2 get them and position 1 keeps its empty message. Returns an empty list
        // when the activity or its message is missing.
        List<ActTaskVo> actTaskVoList = new List<ActTaskVo>();
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityID);
        if (dboActVo == null || dboActVo.messageVo == null)
        {
            return actTaskVoList;
        }
        //taskVo
        List<RewardConfigMessageVo> rewardConfigVoList = dboActVo.messageVo.rewardConfigs;
        if (rewardConfigVoList != null && rewardConfigVoList.Count > 0)
        {
            for (int i = 0; i < rewardConfigVoList.Count; i++)
            {
                int configId = rewardConfigVoList[i].taskId;
                TaskMessageVo taskMessageVo = new TaskMessageVo();
                ActTaskVo actTaskVo = new ActTaskVo(configId, taskMessageVo, dboActVo.actId);
                actTaskVoList.Add(actTaskVo);
            }
        }

        List<TaskMessageVo> taskMessageVoList = dboActVo.tasks;
        if (taskMessageVoList != null)
        {
            for (int i = 0; i < taskMessageVoList.Count; i++)
            {
                if (taskMessageVoList != null && taskMessageVoList.Count > 0)
                {
                    // A taskId above the config count has no slot and is only logged.
                    if (taskMessageVoList[i].taskId <= actTaskVoList.Count)
                    {
                        actTaskVoList[taskMessageVoList[i].taskId - 1].messageVo = taskMessageVoList[i];
                    }
                    else
                    {
                        LogUtil.Log_soltenor("没有该活动的任务id");
                    }
                }
            }
        }


        // Keep-recharge lists stay in config order because that layout works by position. Its last
        // entry is the final reward, and the others fill the grids by index. Every other type is
        // reordered by SortUtil.
        BaseActVo actVo = ActivityData.Ins.get(activityID);
        if (actVo.type != ActivityType.KeepRecharge)
        {
            SortUtil.Sort(actTaskVoList);
        }

        // After sorting, the param1 values are rearranged to follow the new task order and stored
        // as sortParam1. An empty result leaves sortParam1 as it was.
        if (dboActVo.messageVo != null)
        {
            string param1 = GetNewParam1(actTaskVoList, dboActVo.messageVo.GetParam1List());
            if (!string.IsNullOrEmpty(param1))
            {
                dboActVo.messageVo.sortParam1 = param1;
            }
        }
        return actTaskVoList;
    }

    string GetNewParam1(List<ActTaskVo> actTaskVoList, List<int> param1List)
    {
        // Joins param1 values with ';' in the order of actTaskVoList, picking each one by taskId -
        // 1 and adding no separator after the last. Example: sorted task ids 3, 1, 2 with
        // param1List 10, 20, 30 give "30;10;20". When the two lists differ in length, the result
        // is empty.
        string param1 = string.Empty;
        if (actTaskVoList.Count == param1List.Count)
        {
            for (int i = 0; i < actTaskVoList.Count; i++)
            {
                if (param1List.Count >= (actTaskVoList[i].taskId - 1))
                {
                    if (i == actTaskVoList.Count - 1)
                    {
                        param1 += param1List[actTaskVoList[i].taskId - 1];
                    }
                    else
                    {
                        param1 += param1List[actTaskVoList[i].taskId - 1] + ";";
                    }
                }
            }
        }

        return param1;
    }

    //刷新累计充值活动列表UI
    private void UpdateAccumulateActivity(List<ActTaskVo> actTaskVoList, int activityID)
    {
        //累计描述
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityID);
        if (dboActVo != null)
        {
            // Only the first description id is used. Its config supplies both the tip text and the
            // background sprite.
            List<int> desList = dboActVo.messageVo.GetDesIDList();
            if (desList != null && desList.Count > 0)
            {
                ActivityDescribeConfigVo cfg = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(desList[0]);
                if (cfg != null)
                {
                    this.lbl_accumulate_tip.Text = cfg.act_des;
                    this.sp_accumulate_bg.SetSpriteName(cfg.act_icon);
                }
            }
        }

        //累计列表
        if (actTaskVoList != null && actTaskVoList.Count > 0)
        {
            // Rows are rebuilt only when there are tasks. An empty list leaves the previous rows
            // on screen.
            this.spl_accumulate_items.ClearItem();
            this.dicActivityAccumulateItem.Clear();
            for (int i = 0; i < actTaskVoList.Count; i++)
            {
                ComponentActivityAccumulateView item = this.spl_accumulate_items.AddItem<ComponentActivityAccumulateView>();
                // Each row's inner coin scroll panel is given a depth two above this window's
                // UIPanel, so NGUI draws it above the window.
                item.spl_coin_items.tf.GetComponent<UIPanel>().depth = this.panel.go.GetComponent<UIPanel>().depth + 2;

                this.dicActivityAccumulateItem.Add(actTaskVoList[i].taskId, item);
                // The row gets the task, its config index (taskId - 1) and its display position i,
                // which differ once the list is sorted. Example: if taskId 3 sorts to the top, it
                // receives 2 and 0.
                item.UpdateUI(actTaskVoList[i], actTaskVoList[i].taskId - 1, i);
            }
            this.spl_accumulate_items.Reposition(true);
        }
    }

    //累计充值活动列表task处理
    void UpdateAccumulateActivityTask(int activityID, List<TaskMessageVo> tasks)
    {
        // A non-null empty list is treated as a reset. Default records are built with Init(taskId)
        // in display order, stored as the activity's tasks, and every row is refreshed from them.
        // Otherwise only the listed tasks are refreshed. The tag red point is refreshed either
        // way, whether or not the activity is current.
        if (tasks != null && tasks.Count == 0)
        {
            List<TaskMessageVo> taskMessageVoList = new List<TaskMessageVo>();
            List<ActTaskVo> actTaskVoList = GetActivityTaskList(activityID);
            for (int i = 0; i < actTaskVoList.Count; i++)
            {
                TaskMessageVo messageVo = new TaskMessageVo();
                messageVo.Init(actTaskVoList[i].taskId);
                taskMessageVoList.Add(messageVo);
            }
            DBOActVo actVo = DBOActivityData.Ins.GetActivity(activityID);
            if (actVo != null)
            {
                actVo.tasks = taskMessageVoList;
            }

            for (int i = 0; i < taskMessageVoList.Count; i++)
            {
                UpdateAccumulateActivityTask(activityID, taskMessageVoList[i].taskId);
            }
        }
        else
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                UpdateAccumulateActivityTask(activityID, tasks[i].taskId);
            }
        }

        if (this.dicActivityTagItem.ContainsKey(activityID))
        {
            DBOActVo actVo = DBOActivityData.Ins.GetActivity(activityID);
            if (actVo != null)
            {
                this.dicActivityTagItem[activityID].RefreshAccumulateRedPointShow(actVo);
            }
        }
    }

    //累计充值活动列表task处理
    void UpdateAccumulateActivityTask(int activityID, int taskID)
    {
        // Rows exist only for the current activity, so updates for any other activity stop here.
        // The record is found through GetTaskIndexByID, where -1 means there is no record and
        // nothing is drawn.
        if (activityID == curActivityId)
        {
            DBOActVo actVo = DBOActivityData.Ins.GetActivity(activityID);
            if (actVo != null)
            {
                List<TaskMessageVo> taskList = actVo.tasks;
                int index = actVo.GetTaskIndexByID(taskID);
                if (taskList != null && taskList.Count > 0 && index != -1)
                {
                    if (this.dicActivityAccumulateItem.ContainsKey(taskID))
                    {
                        this.dicActivityAccumulateItem[taskID].UpdateUI(taskList[index]);
                    }
                }
            }
        }
    }

    //反复累计充值面板
    public void UpdateRepeatTopUpActivity(int activityID)
    {
        // Also attached to updateRepeatTopUpActivityDelegate in FirstOpen. Unlike the other
        // handlers, it does not compare activityID with curActivityId before writing the repeat
        // layout.
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityID);
        if (dboActVo != null && dboActVo.messageVo != null)
        {
            List<int> desList = dboActVo.messageVo.GetDesIDList();
            if (desList != null && desList.Count > 0)
            {
                ActivityDescribeConfigVo cfg = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(desList[0]);
                if (cfg != null)
                {
                    // The "XX" placeholder in the description is replaced with the first reward
                    // config's requirement string.
                    string req = dboActVo.messageVo.rewardConfigs[0].requirement;
                    this.lbl_repeatTopUp_tip.Text = cfg.act_des.Replace("XX", req);
                    this.sp_repeatTopUp_bg.SetSpriteName(cfg.act_icon);
                }
            }

            if (dboActVo.messageVo != null && dboActVo.messageVo.rewardConfigs != null && dboActVo.messageVo.rewardConfigs.Count > 0
                 && dboActVo.messageVo.rewardConfigs[0].ids != null && dboActVo.messageVo.rewardConfigs[0].ids.Length > 0)
            {
                // The icon container is cleared, then one icon is added for the first reward id
                // and count.
                this.go_keepTopUp_item.ClearItem();
                int defaultID = dboActVo.messageVo.rewardConfigs[0].ids[0];
                int canGetTimes = 0;
                int accumulateTotalMoney = 0;
                if (dboActVo.tasks != null && dboActVo.tasks.Count > 0)
                {
                    // The claimable count is progress minus receiveProgress of the single task
                    // record, and achieve is the running top-up total. Without a record, both are
                    // 0.
                    canGetTimes = (int)dboActVo.tasks[0].progress - (int)dboActVo.tasks[0].receiveProgress;
                    accumulateTotalMoney = dboActVo.tasks[0].achieve;
                }
                else
                {
                    canGetTimes = 0;
                    accumulateTotalMoney = 0;
                }

                int defaultNum = dboActVo.messageVo.rewardConfigs[0].nums[0];
                int need = GameUtil.IntParse(dboActVo.messageVo.rewardConfigs[0].requirement);
                //图标
                ComponentItemView item = this.go_keepTopUp_item.AddItem<ComponentItemView>();
                item.ShowItem(defaultID, defaultNum, 1, string.Empty, 0);
                //宝石
                lbl_tip_num.Text = need.ToString();
                //当前充值
                int remainder = accumulateTotalMoney % need;
                float value = (float)remainder / (float)need;
                pb_repeatTopUp_progress.SetValue(value);
                lbl_repeatTopUp_progress.Text = remainder + "/" + need;
                //可领取
                if (canGetTimes > 0)
                {
                    lbl_btn_repeatTopUp.Text = Language.GetTextByLanguageId(3);
                }
                else
                {
                    lbl_btn_repeatTopUp.Text = Language.GetTextByLanguageId(4);
                }
                //今日充值数额
                lbl_today_num.Text = accumulateTotalMoney.ToString();
                //剩余领取列表
                lbl_today_count.Text = Const.GetColorString("," + Language.GetTextByLanguageId(7), Const.whiteTextColor) + Const.GetColorString(canGetTimes.ToString(), Const.yellowTextColor) + Const.GetColorString(Language.GetTextByLanguageId(1152), Const.whiteTextColor);
            }

            // The tag red point is refreshed from the same activity data.
            if (this.dicActivityTagItem.ContainsKey(activityID))
            {
                this.dicActivityTagItem[activityID].RefreshRepeatTopUpRedPointShow(dboActVo);
            }
        }
    }

    //每日累计充值
    public void UpdateKeepTopUpActivity(List<ActTaskVo> actTaskVoList, int activityID)
    {
        // Fills the daily keep-recharge layout. The final task is kept out of the grids and shown
        // through btn_keepTopUp_look and the tip.
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityID);
        if (dboActVo != null)
        {
            //累计描述
            List<int> desList = dboActVo.messageVo.GetDesIDList();
            if (desList != null && desList.Count > 0)
            {
                ActivityDescribeConfigVo cfg = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(desList[0]);
                if (cfg != null)
                {
                    this.lbl_keepTopUp_tip.Text = cfg.act_des;
                    // The top tip starts with the activity's param1. The bottom tip counts reward
                    // configs minus one, leaving out the final reward; for example, 8 configs give
                    // 7.
                    this.lbl_keepTopUp_TipTop.Text = dboActVo.messageVo.param1 + Language.GetTextByLanguageId(5);
                    this.lbl_keepTopUp_TipDown.Text = (dboActVo.messageVo.rewardConfigs.Count - 1) + Language.GetTextByLanguageId(6);
                    this.sp_keepTopUp_bg.SetSpriteName(cfg.act_icon);
                }
            }
        }

        //累计列表
        if (actTaskVoList != null && actTaskVoList.Count > 0)
        {
            this.gd_item1.ClearItem();
            this.gd_item2.ClearItem();
            this.dicActivityKeepTopUpItem.Clear();

            // itemCount leaves out the last task. More than four tiers split across two grids: the
            // first four go in gd_item1 at (82, 0) and the rest in gd_item2. Example: 8 tasks give
            // itemCount 7, split 4 + 3. 5 tasks give itemCount 4, so one row is placed at (82,
            // -82).
            int itemCount = actTaskVoList.Count - 1;
            if (itemCount > 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    RewardConfigMessageVo rewardConfigVo = actTaskVoList[i].rewardConfigVo;
                    ComponentActivityKeepTopUpItem item = this.gd_item1.AddItem<ComponentActivityKeepTopUpItem>();
                    // The cell is registered before the reward data is checked. A tier without ids
                    // or nums keeps an empty cell but still receives RefreshBtnState updates.
                    this.dicActivityKeepTopUpItem.Add(rewardConfigVo.taskId, item);
                    if (rewardConfigVo.ids != null && rewardConfigVo.ids.Length > 0 && rewardConfigVo.nums != null && rewardConfigVo.nums.Length > 0)
                    {
                        item.UpdateItem(actTaskVoList[i]);
                    }
                }
                gd_item1.Position = new Vector2(82, 0);
                gd_item1.Reposition();
                for (int i = 4; i < itemCount; i++)
                {
                    RewardConfigMessageVo rewardConfigVo = actTaskVoList[i].rewardConfigVo;
                    ComponentActivityKeepTopUpItem item = this.gd_item2.AddItem<ComponentActivityKeepTopUpItem>();
                    this.dicActivityKeepTopUpItem.Add(rewardConfigVo.taskId, item);
                    if (rewardConfigVo.ids != null && rewardConfigVo.ids.Length > 0 && rewardConfigVo.nums != null && rewardConfigVo.nums.Length > 0)
                    {
                        item.UpdateItem(actTaskVoList[i]);
                    }
                }
                gd_item2.Reposition();
            }
            else
            {
                for (int i = 0; i < itemCount; i++)
                {
                    RewardConfigMessageVo rewardConfigVo = actTaskVoList[i].rewardConfigVo;
                    ComponentActivityKeepTopUpItem item = this.gd_item1.AddItem<ComponentActivityKeepTopUpItem>();
                    this.dicActivityKeepTopUpItem.Add(rewardConfigVo.taskId, item);
                    if (rewardConfigVo.ids != null && rewardConfigVo.ids.Length > 0 && rewardConfigVo.nums != null && rewardConfigVo.nums.Length > 0)
                    {
                        item.UpdateItem(actTaskVoList[i]);
                    }
                }
                gd_item1.Position = new Vector2(82, -82);
                gd_item1.Reposition();
            }
            // The look button and tip are recalculated from the same list after the grids are
            // built.
            RefreshBtnKeepTopUpLookState(activityID, actTaskVoList);
        }
    }

    //每日累计充值task处理
    void UpdateKeepTaskActivityTask(int activityID, List<TaskMessageVo> tasks)
    {
        // Refreshes each listed task, then the tag red point. tasks must be non-null.
        for (int i = 0; i < tasks.Count; i++)
        {
            UpdateKeepTaskActivityTask(activityID, tasks[i].taskId);
        }
        if (this.dicActivityTagItem.ContainsKey(activityID))
        {
            DBOActVo actVo = DBOActivityData.Ins.GetActivity(activityID);
            this.dicActivityTagItem[activityID].RefreshKeepTopUpRedPointShow(actVo);
        }
    }

    //每日累计充值task处理
    void UpdateKeepTaskActivityTask(int activityID, int taskID)
    {
        // Only the current activity's cells are touched, and tasks without a record index are
        // skipped.
        if (activityID == curActivityId)
        {
            DBOActVo actVo = DBOActivityData.Ins.GetActivity(activityID);
            if (actVo != null)
            {
                List<TaskMessageVo> taskList = actVo.tasks;
                int index = actVo.GetTaskIndexByID(taskID);
                if (taskList != null && taskList.Count > 0 && index != -1)
                {
                    if (this.dicActivityKeepTopUpItem.ContainsKey(taskID))
                    {
                        this.dicActivityKeepTopUpItem[taskID].RefreshBtnState(taskList[index]);
                    }
                    //活动次数查看按钮
                    if (taskList.Count == taskID)
                    {
                        List<ActTaskVo> actTaskVoList = GetActivityTaskList(activityID);
                        this.RefreshBtnKeepTopUpLookState(activityID, actTaskVoList);
                    }
                }
            }
        }
    }

    void RefreshBtnKeepTopUpLookState(int activityID, List<ActTaskVo> actTaskVoList)
    {
        // taskCount is the number of server records. actTaskVoCount is the number of daily tiers,
        // which is also the index of the final task.
        DBOActVo actVo = DBOActivityData.Ins.GetActivity(activityID);
        if (actVo != null && actTaskVoList != null && actTaskVoList.Count > 0)
        {
            int taskCount = actVo.tasks.Count;
            int actTaskVoCount = actTaskVoList.Count - 1;
            // All records are present. The tip shows the last daily tier's achieve with a full
            // count, for example 8 configs and 8 records give "7/7". The button follows the final
            // task: received gives disabled with text 10, reached gives enabled with text 11, and
            // otherwise it is enabled with text 12.
            if (taskCount == actTaskVoList.Count)
            {
                //提示
                if (actTaskVoList[taskCount - 2].messageVo != null)
                {
                    this.lbl_keepTopUp_tip.Text = Language.GetTextByLanguageId(8) + actTaskVoList[taskCount - 2].messageVo.achieve + Language.GetTextByLanguageId(9) + (taskCount - 1) + "/" + actTaskVoCount;

                }
                //按钮
                if (actTaskVoList[actTaskVoCount].messageVo != null)
                {
                    if (actTaskVoList[actTaskVoCount].messageVo.receiveProgress == 1)
                    {
                        this.btn_keepTopUp_look.SetEnable(false);
                        lbl_keepTopUp_look.Text = Language.GetTextByLanguageId(10);
                    }
                    else if (actTaskVoList[actTaskVoCount].messageVo.progress == 1)
                    {
                        this.btn_keepTopUp_look.SetEnable(true);
                        lbl_keepTopUp_look.Text = Language.GetTextByLanguageId(11);
                    }
                    else
                    {
                        this.btn_keepTopUp_look.SetEnable(true);
                        this.lbl_keepTopUp_look.Text = Language.GetTextByLanguageId(12);
                    }
                }
            }
            else
            {
                // Records are missing, so the button is always enabled with text 12. In this state
                // BtnClickKeepTopUpLook opens the reward window. The tip counts from the latest
                // record, and progress 0 means that day is left out. Example: 8 configs and 3
                // records whose third is at progress 0 give "2/7"; at progress 1 they give "3/7".
                // With no records it shows achieve 0 and "0/7".
                this.btn_keepTopUp_look.SetEnable(true);
                this.lbl_keepTopUp_look.Text = Language.GetTextByLanguageId(12);
                //提示
                if (taskCount == 0)
                {
                    this.lbl_keepTopUp_tip.Text = Language.GetTextByLanguageId(8) + 0 + Language.GetTextByLanguageId(9) + taskCount + "/" + actTaskVoCount;
                }
                else
                {
                    if (actTaskVoList[taskCount - 1].messageVo != null)
                    {
                        if (actTaskVoList[taskCount - 1].messageVo.progress == 0)
                        {
                            this.lbl_keepTopUp_tip.Text = Language.GetTextByLanguageId(8) + actTaskVoList[taskCount - 1].messageVo.achieve + Language.GetTextByLanguageId(9) + (taskCount - 1) + "/" + actTaskVoCount;
                        }
                        else
                        {
                            this.lbl_keepTopUp_tip.Text = Language.GetTextByLanguageId(8) + actTaskVoList[taskCount - 1].messageVo.achieve + Language.GetTextByLanguageId(9) + taskCount + "/" + actTaskVoCount;
                        }
                    }
                }
            }
        }
    }

    //限时商店list
    private void UpdateShopActivity(List<ActTaskVo> actTaskVoList, int activityID)
    {
        //限时商店描述
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(activityID);
        // Same pattern as the accumulate layout: first description id for tip and background, then
        // a full row rebuild keyed by taskId.
        if (dboActVo != null)
        {
            List<int> desList = dboActVo.messageVo.GetDesIDList();
            if (desList != null && desList.Count > 0)
            {
                ActivityDescribeConfigVo cfg = ConfigManager.Ins.Get<ActivityDescribeConfigVo>(desList[0]);
                if (cfg != null)
                {
                    this.lbl_shop_tip.Text = cfg.act_des;
                    this.sp_shop_bg.SetSpriteName(cfg.act_icon);
                }
            }
        }

        //限时商店列表
        if (actTaskVoList != null && actTaskVoList.Count > 0)
        {
            // Rebuilt only for a non-empty list, so an empty one leaves the old rows in place.
            this.spl_shop_items.ClearItem();
            this.dicActivityShopItem.Clear();
            for (int i = 0; i < actTaskVoList.Count; i++)
            {
                ComponentActivityShopView item = this.spl_shop_items.AddItem<ComponentActivityShopView>();
                this.dicActivityShopItem.Add(actTaskVoList[i].taskId, item);
                item.UpdateUI(actTaskVoList[i]);
            }
            this.spl_shop_items.Reposition(true);
        }
    }
    //限时商店task处理
    void UpdateShopActivityTask(int activityID, List<TaskMessageVo> tasks)
    {
        // Refreshes each listed task. Unlike the accumulate and keep-recharge handlers, no tag red
        // point is refreshed here.
        for (int i = 0; i < tasks.Count; i++)
        {
            UpdateShopActivityTask(activityID, tasks[i].taskId);
        }
    }
    //限时商店task处理
    void UpdateShopActivityTask(int activityID, int taskID)
    {
        // Only the current activity's rows change. A task without a record index is skipped.
        if (activityID == curActivityId)
        {
            DBOActVo actVo = DBOActivityData.Ins.GetActivity(activityID);
            if (actVo != null)
            {
                List<TaskMessageVo> taskList = actVo.tasks;
                int index = actVo.GetTaskIndexByID(taskID);
                if (taskList != null && taskList.Count > 0 && index != -1)
                {
                    if (this.dicActivityShopItem.ContainsKey(taskID))
                    {
                        this.dicActivityShopItem[taskID].UpdateUI(taskList[index]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies only when the current activity is a rank activity whose actType matches the
    /// notification, so replies for another rank type are ignored.
    /// </summary>
    void UpdateActivityMyRank(int actType)
    {
        DBOActVo dboActVo = DBOActivityData.Ins.GetActivity(curActivityId);
        if (dboActVo == null || dboActVo.messageVo == null)
        {
            return;
        }
        if (dboActVo.messageVo.uiType == AActivityType.Rank && dboActVo.messageVo.actType == actType && RankData.Ins.curRankVo != null)
        {
            // myRank -1 means the player has no rank and shows text 172. Otherwise myRank is
            // zero-based, so 0 is shown as 1.
            if (RankData.Ins.curRankVo.myRank == -1)
            {
                lbl_myRank.Text = Language.GetTextByLanguageId(259) + ":" + Language.GetTextByLanguageId(172);
            }
            else
            {
                lbl_myRank.Text = Language.GetTextByLanguageId(259) + ":" + (RankData.Ins.curRankVo.myRank + 1);
            }
        }
    }
}
