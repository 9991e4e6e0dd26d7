/*
 * Drives the seven-day activity window: a column of day items built from
 * SevenDayActivityData.dicInsTaskItem_Vo, a row of tab items for the selected day, and a task list
 * in one of two layouts picked by the selected tab's config. curDayId and curTabId record what is
 * on screen. The refresh methods compare the incoming day and tab against them to decide what to
 * rebuild, so the ids must be updated only after those comparisons. FirstOpen subscribes to the
 * data's task and config delegates, and later task updates refresh single rows and red points
 * through dictionaries keyed by day, tab and task id. Update counts down to stopTime while the
 * window is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SevenDayActivityMediator : BaseMediator
{
    private CButton btn_close;
    private CSprite sp_type_bg;
    private CLabel lbl_time;
    private CLabel lbl_countDown;
    private CScrollPanel spl_activity_Title;
    private CScrollPanel spl_activity_tab;
    private CGameObject go_accumulateType;
    private CScrollPanel spl_accumulate_items;
    private CGameObject go_shopType;
    private CScrollPanel spl_shop_items;
    private CLabel lbl_title;
    //当前天数
    public int curDayId = 0;

    //当前页签
    public int curTabId = 0;

    /// <summary>
    /// Day items keyed by day id; filled by InitUI and used to move the selection icon and refresh
    /// red points.
    /// </summary>
    Dictionary<int, ComponentSevenDayTitleItem> dicSevenDayTagItem = new Dictionary<int, ComponentSevenDayTitleItem>();
    /// <summary>
    /// Tab items of the shown day only, keyed by tab id; cleared and rebuilt whenever the tab row
    /// is rebuilt for a day.
    /// </summary>
    Dictionary<int, ComponentSevenDayTabItem> dicSevenDayTabItem = new Dictionary<int, ComponentSevenDayTabItem>();

    /// <summary>
    /// Shop-layout rows keyed by task id, so a task update can find its row; cleared and refilled
    /// on each rebuild of that layout.
    /// </summary>
    Dictionary<int, ComponentSevenDayLimitView> dicSevenDayLimitView = new Dictionary<int, ComponentSevenDayLimitView>();
    /// <summary>
    /// Accumulate-layout rows keyed by task id, filled the same way as the shop rows.
    /// </summary>
    Dictionary<int, ComponentSevenDayUnLimitView> dicSevenDayUnLimitView = new Dictionary<int, ComponentSevenDayUnLimitView>();
    /// <summary>
    /// End time of the SevenDayHappy activity, copied in FirstOpen; it keeps its default value if
    /// that activity or its message is missing.
    /// </summary>
    public DateTime stopTime;
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/activity/seven_day_activity/panel_seven_day_activity");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        sp_type_bg = panel.GetCom("(Sprite)sp_type_bg") as CSprite;
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        lbl_countDown = panel.GetCom("(Label)lbl_countDown") as CLabel;
        spl_activity_Title = panel.GetCom("(ScrollPanel)spl_activity_Title") as CScrollPanel;
        spl_activity_tab = panel.GetCom("(ScrollPanel)spl_activity_tab") as CScrollPanel;
        go_accumulateType = panel.GetCom("(GameObject)go_accumulateType");
        spl_accumulate_items = panel.GetCom("(ScrollPanel)spl_accumulate_items") as CScrollPanel;
        go_shopType = panel.GetCom("(GameObject)go_shopType");
        spl_shop_items = panel.GetCom("(ScrollPanel)spl_shop_items") as CScrollPanel;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
    }

    protected override void Init()
    {
        // Controls are looked up first because SetFix, the close binding and every later method
        // use the cached fields.
        GetCom();
        this.SetFix(WinPos.SevenDayWinPos);
        btn_close.SetClickDelegate(Close);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 28;
        lbl_time.FontSize = 18;
        lbl_countDown.FontSize = 18;
    }

    protected override void FirstOpen()
    {

        InitUI();

        // Subscribed in FirstOpen: task progress changes refresh single rows, and config changes
        // rebuild the current day without the changed-day check.
        SevenDayActivityData.Ins.UpdateSevenDayActivityItemDelegate += UpdateSevenDayActivityItem;
        SevenDayActivityData.Ins.UpdateSevenDayActivityConfigDelegate += RefreshCurDayTypeUINoLimit;

        InsideActVo DaysOfGifts = InsideActivityData.Ins.GetActivityByActType(ActivityType.SevenDayHappy);
        if (DaysOfGifts != null && DaysOfGifts.messageVo != null)
        {
            this.stopTime = DaysOfGifts.messageVo.stopTime;
            this.lbl_title.Text = DaysOfGifts.messageVo.name;
        }

    }

    public override void Open()
    {
        base.Open();
        //FirstOpen时界面尚未打开(isNoOpen), RefreshCurDayTypeUI被跳过: 打开后按当前天数与页签刷新
        InitUI();
    }
    
    public override void Update(float deltaTime)
    {
        if (!isInit)
            return;

        if (!IsOpen)
            return;

        // The label is only rewritten while the remaining time is positive, so after the end time
        // it keeps the last text shown.
        int deltaTime3 = WorldData.Ins.GetDeltaTime(this.stopTime);
        if (deltaTime3 > 0)
        {
            this.lbl_countDown.Text = GameUtil.GetTimeStringWithDay(deltaTime3);
        }
    }

    private void InitUI()
    {
        spl_activity_Title.ClearItem();
        dicSevenDayTagItem.Clear();
        // Resetting both ids to 0 makes the following RefreshCurDayTypeUI see a changed day for
        // any non-zero day, so it rebuilds the tabs and list instead of skipping.
        curDayId = 0;
        curTabId = 0;
        // One day item per key of the task map, in the dictionary's enumeration order.
        foreach (int dayIt in SevenDayActivityData.Ins.dicInsTaskItem_Vo.Keys)
        {
            ComponentSevenDayTitleItem titleItem = spl_activity_Title.AddItem<ComponentSevenDayTitleItem>();
            dicSevenDayTagItem.Add(dayIt, titleItem);

            titleItem.UpdateUI(dayIt);
        }

        spl_activity_Title.Reposition(true);

        //取得当前应该展示那一天应该那一类型
        CurSevenDayMessageVo curSevenDayVo = SevenDayActivityData.Ins.curSevenDayMessageVo;
        if (curSevenDayVo != null)
        {
            // Restores the day and tab held in curSevenDayMessageVo; when it is null, nothing on
            // the right side is built.
            RefreshCurDayTypeUI(curSevenDayVo.curDay, curSevenDayVo.curTab);
        }
    }

    public void RefreshCurDayTypeUI(int day, int tab)
    {
        // Returns without touching any state while isNoOpen is set, so curDayId keeps its previous
        // value.
        if (this.isNoOpen)
            return;

        // A call with the same day but another tab does nothing here.
        if (curDayId != day)//这一次与上一次刷新显示不同类型，刷新左侧列表和右侧的标签页
        {
            //天数页签
            RefreshDayTagUI(day);

            //标签页
            RefreshDayPanelUI(day, tab);

            // Set only after both refreshes: RefreshDayTagUI needs the old id to clear its icon,
            // and CreateTabListUI needs the mismatch to rebuild the tabs. Example: showing day 2,
            // a call with day 3 clears item 2, marks item 3, rebuilds the tabs and then stores 3.
            curDayId = day;

            if (SevenDayActivityData.Ins.curSevenDayMessageVo != null)
            {
                // Hands the new day and tab to curSevenDayMessageVo, whose curDay and curTab are
                // read by RefreshCurSelectListItemUI and InitUI.
                SevenDayActivityData.Ins.curSevenDayMessageVo.UpdateInfo(day, tab);
            }
        }
    }

    /// <summary>
    /// Config-change handler: rebuilds the tab row and the task list for the given day even when it
    /// equals curDayId, unlike RefreshCurDayTypeUI, and it runs without the isNoOpen check.
    /// </summary>
    public void RefreshCurDayTypeUINoLimit(int day, int tab)
    {

        //天数页签
        RefreshDayTagUI(day);
        // Tabs are cleared before the day check, so an unknown day leaves the tab row empty while
        // the list below is still refreshed.
        spl_activity_tab.ClearItem();
        dicSevenDayTabItem.Clear();
        if (SevenDayActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(day))
        {
            Dictionary<int, Dictionary<int, InsActTaskVo>> tabidAtTaskDic = SevenDayActivityData.Ins.dicInsTaskItem_Vo[day];
            foreach (int tabid in tabidAtTaskDic.Keys)
            {
                ComponentSevenDayTabItem tabItem = spl_activity_tab.AddItem<ComponentSevenDayTabItem>();
                Act_insideMessageVo tabItemVo = SevenDayActivityData.Ins.GetInsideConfigVoID(day, tabid);
                dicSevenDayTabItem.Add(tabid, tabItem);
                tabItem.UpdateUI(tabItemVo, tabid);

            }
            spl_activity_tab.Reposition(true);

            // Runs while curTabId still holds the old id, so the previous tab's icon is cleared
            // only if a tab with that id exists among the rebuilt items.
            RefreshSelectTabUI(tab);

            curTabId = tab;

            if (SevenDayActivityData.Ins.curSevenDayMessageVo != null)
            {
                SevenDayActivityData.Ins.curSevenDayMessageVo.UpdateInfo(day, tab);
            }
        }
        // Runs whether or not the day had tasks, and takes its selection from
        // curSevenDayMessageVo.
        RefreshCurSelectListItemUI();
        curDayId = day;

        if (SevenDayActivityData.Ins.curSevenDayMessageVo != null)
        {
            SevenDayActivityData.Ins.curSevenDayMessageVo.UpdateInfo(day, tab);
        }
    }

    /// <summary>
    /// Moves the selection icon between day items, with curDayId 0 counting as nothing selected.
    /// When curDayId equals day, the icon is turned off and then on again, so the item ends up
    /// selected.
    /// </summary>
    private void RefreshDayTagUI(int day)
    {
        if (curDayId != 0)
        {
            if (dicSevenDayTagItem.ContainsKey(curDayId))
                dicSevenDayTagItem[curDayId].RefreshSelectIconShow(false);
            if (dicSevenDayTagItem.ContainsKey(day))
                dicSevenDayTagItem[day].RefreshSelectIconShow(true);
        }
        else
        {
            if (dicSevenDayTagItem.ContainsKey(day))
                dicSevenDayTagItem[day].RefreshSelectIconShow(true);
        }
    }

    /// <summary>
    /// Rebuilds the tabs and then the task list; the list step runs even when CreateTabListUI
    /// changed nothing.
    /// </summary>
    public void RefreshDayPanelUI(int day, int tab)
    {
        //当类型改变时,改变页签内容
        CreateTabListUI(day, tab);

        //刷新当前页签下的数据列表
        RefreshCurSelectListItemUI();
    }

    /// <summary>
    /// Compares against curDayId and curTabId as they stood before the caller updates them; a
    /// caller that has already stored day gets no tab rebuild.
    /// </summary>
    private void CreateTabListUI(int day, int tab)
    {
        if (curDayId != day)//如果类型改变了，刷新页签
        {
            spl_activity_tab.ClearItem();
            dicSevenDayTabItem.Clear();
            //map<标签ID,map<任务ID,InsTaskVO>>
            if (SevenDayActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(day))
            {
                Dictionary<int, Dictionary<int, InsActTaskVo>> tabidAtTaskDic = SevenDayActivityData.Ins.dicInsTaskItem_Vo[day];
                foreach (int tabid in tabidAtTaskDic.Keys)
                {
                    ComponentSevenDayTabItem tabItem = spl_activity_tab.AddItem<ComponentSevenDayTabItem>();
                    Act_insideMessageVo tabItemVo = SevenDayActivityData.Ins.GetInsideConfigVoID(day, tabid);
                    dicSevenDayTabItem.Add(tabid, tabItem);
                    tabItem.UpdateUI(tabItemVo, tabid);

                }
                spl_activity_tab.Reposition(true);
            }

        }
        // Tab selection and curTabId are updated separately from the day check, so a tab change
        // alone still moves the icon.
        if (curTabId != tab)
        {
            RefreshSelectTabUI(tab);
            curTabId = tab;
            if (SevenDayActivityData.Ins.curSevenDayMessageVo != null)
            {
                SevenDayActivityData.Ins.curSevenDayMessageVo.UpdateInfo(day, tab);
            }
        }
    }


    /// <summary>
    /// Builds the task list for the selection held in curSevenDayMessageVo rather than from
    /// parameters. The first ';'-separated field of the tab's details1 picks the layout: 15 gives
    /// the shop layout, and any other value gives the accumulate layout; the unused layout is
    /// hidden. Nothing changes if the message object, the config, details1 or the task list is
    /// null.
    /// </summary>
    private void RefreshCurSelectListItemUI()
    {
        CurSevenDayMessageVo curSevenDayMsgVo = SevenDayActivityData.Ins.curSevenDayMessageVo;
        if (curSevenDayMsgVo != null)
        {
            Act_insideMessageVo curInsideConfigVo = SevenDayActivityData.Ins.GetInsideConfigVoID(curSevenDayMsgVo.curDay, curSevenDayMsgVo.curTab);
            if (curInsideConfigVo != null && curInsideConfigVo.details1 != null)
            {
                string[] detailsArr = curInsideConfigVo.details1.Split(';');
                if (detailsArr != null && detailsArr.Length > 0)
                {
                    int met = GameUtil.IntParse(detailsArr[0]);
                    if (met == 15)
                    {
                        if (curSevenDayMsgVo.curInsActTaskVoList != null)
                        {
                            //没有次数
                            go_accumulateType.SetActive(false);
                            go_shopType.SetActive(true);
                            spl_shop_items.ClearItem();
                            dicSevenDayLimitView.Clear();
                            for (int i = 0; i < curSevenDayMsgVo.curInsActTaskVoList.Count; i++)
                            {
                                ComponentSevenDayLimitView componentItem = spl_shop_items.AddItem<ComponentSevenDayLimitView>();
                                // Dictionary.Add throws on a task id that is already present, so
                                // each task id may appear only once in a tab's list.
                                dicSevenDayLimitView.Add(curSevenDayMsgVo.curInsActTaskVoList[i].taskId, componentItem);
                                // The index from GetTaskIndexByTaskID is treated as 1-based, so a
                                // lookup of 3 is passed on as 2. A lookup of 0 or less gives a
                                // negative index, and the row is added but left unfilled.
                                int indexid = SevenDayActivityData.Ins.GetTaskIndexByTaskID(curSevenDayMsgVo.curInsActTaskVoList[i].taskId) - 1;

                                if (indexid >= 0)
                                {
                                    componentItem.UpdateUI(curSevenDayMsgVo.curInsActTaskVoList[i], indexid);
                                }



                            }
                            spl_shop_items.Reposition(true);
                        }
                    }
                    else
                    {
                        //有次数
                        if (curSevenDayMsgVo.curInsActTaskVoList != null)
                        {
                            go_accumulateType.SetActive(true);
                            go_shopType.SetActive(false);
                            spl_accumulate_items.ClearItem();
                            dicSevenDayUnLimitView.Clear();
                            for (int i = 0; i < curSevenDayMsgVo.curInsActTaskVoList.Count; i++)
                            {
                                ComponentSevenDayUnLimitView componentItem = spl_accumulate_items.AddItem<ComponentSevenDayUnLimitView>();
                                dicSevenDayUnLimitView.Add(curSevenDayMsgVo.curInsActTaskVoList[i].taskId, componentItem);

                                //设置内部层级，不然动画会扰乱
                                componentItem.spl_coin_items.tf.GetComponent<UIPanel>().depth = this.panel.go.GetComponent<UIPanel>().depth + 2;
                                int indexid = SevenDayActivityData.Ins.GetTaskIndexByTaskID(curSevenDayMsgVo.curInsActTaskVoList[i].taskId) - 1;

                                if (indexid >= 0)
                                {
                                    // This layout also passes the row's position i in the list.
                                    componentItem.UpdateUI(curSevenDayMsgVo.curInsActTaskVoList[i], indexid, i);
                                }



                            }
                            spl_accumulate_items.Reposition(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same selection swap as RefreshDayTagUI, applied to the tab items; curTabId 0 means no tab is
    /// selected yet.
    /// </summary>
    private void RefreshSelectTabUI(int tab)
    {
        if (curTabId != 0)
        {
            if (dicSevenDayTabItem.ContainsKey(curTabId))
                dicSevenDayTabItem[curTabId].RefreshSelectIconShow(false);

            if (dicSevenDayTabItem.ContainsKey(tab))
                dicSevenDayTabItem[tab].RefreshSelectIconShow(true);
        }
        else
        {
            if (dicSevenDayTabItem.ContainsKey(tab))
                dicSevenDayTabItem[tab].RefreshSelectIconShow(true);
        }
    }

    /// <summary>
    /// Task-progress handler from SevenDayActivityData. It refreshes the task's row in whichever
    /// layout dictionary holds it, then the red points of the day item and the tab item that own
    /// the task. The tab lookup uses the tab id alone, among the shown day's tabs only.
    /// </summary>
    private void UpdateSevenDayActivityItem(TaskMessageVo taskVo, ActivityType type)
    {
        if (taskVo != null)
        {
            if (dicSevenDayLimitView.ContainsKey(taskVo.taskId))
                dicSevenDayLimitView[taskVo.taskId].UpdateUI(taskVo);

            if (dicSevenDayUnLimitView.ContainsKey(taskVo.taskId))
                dicSevenDayUnLimitView[taskVo.taskId].UpdateUI(taskVo);

            // Red points are refreshed only while curSevenDayMessageVo exists.
            if (SevenDayActivityData.Ins.curSevenDayMessageVo != null)
            {
                int dayindex = SevenDayActivityData.Ins.GetDayIDByTaskID(taskVo.taskId);
                int tabindex = SevenDayActivityData.Ins.GetTabIDByTaskID(taskVo.taskId);
                if (dicSevenDayTagItem.ContainsKey(dayindex))
                    dicSevenDayTagItem[dayindex].RefreshRedPointShow(dayindex);

                if (dicSevenDayTabItem.ContainsKey(tabindex))
                    dicSevenDayTabItem[tabindex].RefreshRedPointShow(tabindex);
            }
        }
    }
}
