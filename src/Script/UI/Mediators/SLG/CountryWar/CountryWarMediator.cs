/*
 * Runs the country war window, which has four tabs: siege orders, siege ranking, honor ranking
 * (today or whole event) and war reports. Init builds the reusable item pools and wires the
 * checkbox groups. Checking a tab calls CheckboxStateChange, which shows one page through ShowPage
 * and fills it from CountryWarMgr and WorldData, or sends a RankData request. The rank and report
 * responses come back through UpdateWarRankViews, OnGetPointRankBack and OnGetReportRankBack,
 * which size the NGUI UIWrapContent index range. The wrap callbacks then bind each recycled row to
 * a realIndex. Update drives the countdown from CountryWarMgr's end time, and CountryWarMgr pushes
 * town HP and start/end events into the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountryWarMediator : BaseMediator
{
    //===================组件获取==================
    private CButton btn_close;                  //关闭按钮
    private CButton btn_help;                   //帮助按钮
    private CCheckbox cb_order;                 //作战
    private CLabel lbl_order;                   //作战文本
    private CCheckbox cb_war_rank;              //攻城战排行
    private CLabel lbl_war_rank;                //攻城战排行文本
    private CCheckbox cb_point_rank;            //荣誉度排行
    private CLabel lbl_point_rank;              //荣誉度排行文本
    private CCheckbox cb_war_report;            //战报
    private CLabel lbl_war_report;              //战报文本

    private CGameObject go_order;               //攻城战
    private CLabel lbl_target;                  //战功目标
    private CLabel lbl_open_time;               //开启时间
    private CScrollPanel spl_target;            //战功目标物品
    private CScrollPanel spl_atfd;              //进攻boss奖励物品
    private CScrollPanel spl_war_view;          //攻城战视图
    private CLabel lbl_notopen;                 //未开启提示

    /// <summary>
    /// Pool of order rows that OnSelectOrder reuses across refreshes. Rows are hidden, never
    /// removed, when fewer towns are returned.
    /// </summary>
    private List<ComponentWarOrderItem> warOrderList = new List<ComponentWarOrderItem>();//目标列表

    private CGameObject go_war_rank;            //攻城战排行
    private CLabel lbl_war_tips;                //攻城战排行提示
    private CGrid grid_warrank;
    private CLabel lb_warleft_times;            //攻城战排行剩余次数

    private CGameObject go_point_rank;          //荣誉度排行
    private CCheckbox cb_rank_today;            //今日荣誉度排行
    private CLabel lbl_guide;
    private CCheckbox cb_rank_total;            //活动荣誉度排行
    private CLabel lbl_function;
    private CGameObject go_uiwrapcontent;       //荣誉度排行列表
    private CLabel lbl_point_tips;              //荣誉度排行提示
    private CLabel lb_reward_count;             //荣誉度排行可战功奖励
    private CButton btn_prestige_shop;          //战功商店

    private CGameObject go_war_report;          //战报
    private CGameObject go_report_wrapcontent;  //战报烽火列表
    private CLabel lbl_report_tip;              //战报奖励提示
    private CScrollPanel spl_war_report;        //战报滚动面板
    private CScrollPanel spl_point_rank;        //荣誉度排行滚动面板

    private CLabel lbl_d_title;                 //标题
    private CLabel lbl_d_target;                //战功目标
    private CLabel lbl_d_opentime;              //开启时限
    private CLabel lbl_d_targetreward;          //击杀奖励
    private CLabel lbl_d_atkreward;             //进攻奖励
    private CLabel lbl_d_tiporder;              //开战倒计时

    private CLabel lbl_d_warrank_t1;            //战武排行默认文本
    private CLabel lbl_d_warrank_t2;
    private CLabel lbl_d_warrank_t3;
    private CLabel lbl_d_warrank_t4;
    private CLabel lbl_d_warrank_t5;
    private CLabel lbl_d_warranktip;

    private CLabel lbl_d_pointrank_t1;          //荣誉度排行默认文本
    private CLabel lbl_d_pointrank_t2;
    private CLabel lbl_d_pointrank_t3;
    private CLabel lbl_d_pointrank_t4;
    private CLabel lbl_d_pointrank_t5;
    private CLabel lbl_d_pointtip;

    //======================组件声明===============
    private float leftTime;             //倒计时
    /// <summary>
    /// Tab pages in checkbox order: 0 orders, 1 war rank, 2 point rank, 3 reports. ShowPage relies
    /// on this order.
    /// </summary>
    private CGameObject[] pages = new CGameObject[4];

    /// <summary>
    /// The group lets only one tab checkbox stay checked at a time.
    /// </summary>
    private List<CCheckbox> checkboxGroup = new List<CCheckbox>();

    private ComponentWarRankItem[] warRankItems = new ComponentWarRankItem[3]; //攻城战历史排行列表
    /// <summary>
    /// The array sizes bound how many rows Init stores. The loops filling them run to
    /// pointRankShowCount and reportShowCount, which must not exceed 5.
    /// </summary>
    private ComponentPointRankItem[] pointRankItems = new ComponentPointRankItem[5];            //荣誉度排行列表
    private UIWrapContent pointRankWrap;
    private List<CCheckbox> pointRankGroup = new List<CCheckbox>();

    private ComponentWarReportItem[] reportItems = new ComponentWarReportItem[5];               //战报列表
    private UIWrapContent reportRankWrap;
    /// <summary>
    /// Set when a rank or report tab is freshly selected. The first full-page response then
    /// re-sorts and repositions the wrap once and clears the flag.
    /// </summary>
    private bool isReset = false;
    //=====================生命周期=====================
    #region
    public override void LoadWin()
    {

        LoadWinPrefab("panel/slg/countrywar/panel_countrywar");

    }

    protected override void GetCom()
    {

        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_help = panel.GetCom("(Button)btn_help") as CButton;
        cb_order = panel.GetCom("(Checkbox)cb_order") as CCheckbox;
        lbl_order = panel.GetCom("(Label)lbl_order") as CLabel;
        cb_war_rank = panel.GetCom("(Checkbox)cb_war_rank") as CCheckbox;
        lbl_war_rank = panel.GetCom("(Label)lbl_war_rank") as CLabel;
        cb_point_rank = panel.GetCom("(Checkbox)cb_point_rank") as CCheckbox;
        lbl_point_rank = panel.GetCom("(Label)lbl_point_rank") as CLabel;
        cb_war_report = panel.GetCom("(Checkbox)cb_war_report") as CCheckbox;
        lbl_war_report = panel.GetCom("(Label)lbl_war_report") as CLabel;

        //攻城战
        go_order = panel.GetCom("(GameObject)go_order");
        lbl_target = panel.GetCom("(Label)lbl_target") as CLabel;
        lbl_open_time = panel.GetCom("(Label)lbl_open_time") as CLabel;
        spl_target = panel.GetCom("(ScrollPanel)spl_target") as CScrollPanel;
        spl_atfd = panel.GetCom("(ScrollPanel)spl_atfd") as CScrollPanel;
        spl_war_view = panel.GetCom("(ScrollPanel)spl_war_view") as CScrollPanel;
        lbl_notopen = panel.GetCom("(Label)lbl_notopen") as CLabel;

        //攻城战排行
        go_war_rank = panel.GetCom("(GameObject)go_war_rank");
        lbl_war_tips = panel.GetCom("(Label)lbl_war_tips") as CLabel;
        grid_warrank = panel.GetCom("(Grid)grid_warrank") as CGrid;
        lb_warleft_times = panel.GetCom("(Label)lb_warleft_times") as CLabel;

        //荣誉度排行
        go_point_rank = panel.GetCom("(GameObject)go_point_rank");
        cb_rank_today = panel.GetCom("(Checkbox)cb_rank_today") as CCheckbox;
        lbl_guide = panel.GetCom("(Label)lbl_guide") as CLabel;
        cb_rank_total = panel.GetCom("(Checkbox)cb_rank_total") as CCheckbox;
        lbl_function = panel.GetCom("(Label)lbl_function") as CLabel;
        go_uiwrapcontent = panel.GetCom("(GameObject)go_uiwrapcontent");
        lbl_point_tips = panel.GetCom("(Label)lbl_point_tips") as CLabel;
        lb_reward_count = panel.GetCom("(Label)lb_reward_count") as CLabel;
        btn_prestige_shop = panel.GetCom("(Button)btn_prestige_shop") as CButton;

        //战报
        go_war_report = panel.GetCom("(GameObject)go_war_report");
        go_report_wrapcontent = panel.GetCom("(GameObject)go_report_wrapcontent");
        lbl_report_tip = panel.GetCom("(Label)lbl_report_tip") as CLabel;
        spl_war_report = panel.GetCom("(ScrollPanel)spl_war_report") as CScrollPanel;
        spl_point_rank = panel.GetCom("(ScrollPanel)spl_point_rank") as CScrollPanel;

        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_target = panel.GetCom("(Label)lbl_d_target") as CLabel;
        lbl_d_opentime = panel.GetCom("(Label)lbl_d_opentime") as CLabel;
        lbl_d_targetreward = panel.GetCom("(Label)lbl_d_targetreward") as CLabel;
        lbl_d_atkreward = panel.GetCom("(Label)lbl_d_atkreward") as CLabel;
        lbl_d_tiporder = panel.GetCom("(Label)lbl_d_tiporder") as CLabel;

        lbl_d_warrank_t1 = panel.GetCom("(Label)lbl_d_warrank_t1") as CLabel;
        lbl_d_warrank_t2 = panel.GetCom("(Label)lbl_d_warrank_t2") as CLabel;
        lbl_d_warrank_t3 = panel.GetCom("(Label)lbl_d_warrank_t3") as CLabel;
        lbl_d_warrank_t4 = panel.GetCom("(Label)lbl_d_warrank_t4") as CLabel;
        lbl_d_warrank_t5 = panel.GetCom("(Label)lbl_d_warrank_t5") as CLabel;
        lbl_d_warranktip = panel.GetCom("(Label)lbl_d_warranktip") as CLabel;

        lbl_d_pointrank_t1 = panel.GetCom("(Label)lbl_d_pointrank_t1") as CLabel;
        lbl_d_pointrank_t2 = panel.GetCom("(Label)lbl_d_pointrank_t2") as CLabel;
        lbl_d_pointrank_t3 = panel.GetCom("(Label)lbl_d_pointrank_t3") as CLabel;
        lbl_d_pointrank_t4 = panel.GetCom("(Label)lbl_d_pointrank_t4") as CLabel;
        lbl_d_pointrank_t5 = panel.GetCom("(Label)lbl_d_pointrank_t5") as CLabel;
        lbl_d_pointtip = panel.GetCom("(Label)lbl_d_pointtip") as CLabel;
    }

    protected override void Init()
    {
        // Components must be fetched before InitDefault writes their texts and before any group or
        // delegate is wired.
        GetCom();
        SetFix(105);
        InitDefault();
        //a window loaded again (after a re-login's DestoryWin): the old window's items and checkboxes go
        checkboxGroup.Clear();
        pointRankGroup.Clear();
        warOrderList.Clear();
        // All four tab checkboxes share checkboxGroup and one handler, which tells them apart by
        // reference.
        cb_order.SetGroup(checkboxGroup);
        cb_order.SetStateChange(CheckboxStateChange);
        cb_war_rank.SetGroup(checkboxGroup);
        cb_war_rank.SetStateChange(CheckboxStateChange);
        cb_point_rank.SetGroup(checkboxGroup);
        cb_point_rank.SetStateChange(CheckboxStateChange);
        cb_war_report.SetGroup(checkboxGroup);
        cb_war_report.SetStateChange(CheckboxStateChange);

        // The today and total checkboxes form a second, separate group inside the point rank page.
        cb_rank_today.SetGroup(pointRankGroup);
        cb_rank_today.SetStateChange(PointRankCheckBoxStateChage);
        cb_rank_total.SetGroup(pointRankGroup);
        cb_rank_total.SetStateChange(PointRankCheckBoxStateChage);

        // Filled in the same order as the tab checkboxes that CheckboxStateChange maps to page
        // indexes.
        pages[0] = go_order;
        pages[1] = go_war_rank;
        pages[2] = go_point_rank;
        pages[3] = go_war_report;

        //addlisitene
        btn_close.SetClickDelegate(OnBtnClose);
        btn_help.SetClickDelegate(HelpBtnClick);
        btn_prestige_shop.SetClickDelegate(OnBtnPrestigeShop);

        //战功目标物品
        SetRewards(8002, spl_target);
        //进攻boss获得物品
        SetRewards(8003, spl_atfd);

        // The siege ranking always shows three rows, each given its 0-based index through Init.
        // UpdateWarRankViews matches that index against the server rank.
        ComponentWarRankItem warRankItem;
        for (int i = 0; i < 3; i++)
        {
            warRankItem = grid_warrank.AddItem<ComponentWarRankItem>();
            warRankItem.go.name = i.ToString();
            warRankItem.go.SetActive(false);
            warRankItem.Init(i);
            warRankItems[i] = warRankItem;
        }

        // Each row's GameObject name is its array index as a string. OnItemUpdate parses the name
        // back to find the row, so the name must not be changed afterwards.
        pointRankWrap = go_uiwrapcontent.Go.GetComponent<UIWrapContent>();
        ComponentPointRankItem pointItem;
        for (int i = 0; i < CountryWarData.Ins.pointRankShowCount; i++)
        {
            pointItem = go_uiwrapcontent.AddItem<ComponentPointRankItem>();
            pointItem.go.name = i.ToString();
            pointItem.go.SetActive(false);
            pointRankItems[i] = pointItem;
        }
        // The wrap calls OnItemUpdate whenever it recycles a row onto a new realIndex.
        pointRankWrap.onInitializeItem = OnItemUpdate;

        reportRankWrap = go_report_wrapcontent.Go.GetComponent<UIWrapContent>();
        ComponentWarReportItem reportItem;
        for (int i = 0; i < CountryWarData.Ins.reportShowCount; i++)
        {
            reportItem = go_report_wrapcontent.AddItem<ComponentWarReportItem>();
            reportItem.go.name = i.ToString();
            reportItem.go.SetActive(false);
            reportItems[i] = reportItem;
        }
        reportRankWrap.onInitializeItem = OnReportUpdate;
        string effectName = "wenhaotishi_01";
        Singleton<EffectManager>.Ins.PlayUiEffect(effectName, btn_help.tf, btn_help.GetWidget(), 0f, false);
    }

    /// <summary>
    /// 初始化文本
    /// </summary>
    private void InitDefault()
    {
        lbl_d_title.Text = Language.GetTextByLanguageId(426);
        //标签页签
        lbl_order.Text = Language.GetTextByLanguageId(645);
        lbl_war_rank.Text = Language.GetTextByLanguageId(646);
        lbl_point_rank.Text = Language.GetTextByLanguageId(647);
        lbl_war_report.Text = Language.GetTextByLanguageId(648);
        //攻城战
        lbl_d_target.Text = Language.GetTextByLanguageId(649);
        lbl_d_opentime.Text = Language.GetTextByLanguageId(650);
        lbl_d_targetreward.Text = Language.GetTextByLanguageId(651);
        lbl_d_atkreward.Text = Language.GetTextByLanguageId(652);
        lbl_d_tiporder.Text = Language.GetTextByLanguageId(653);

        //攻城战排行
        lbl_d_warrank_t1.Text = Language.GetTextByLanguageId(163);
        lbl_d_warrank_t2.Text = Language.GetTextByLanguageId(165);
        lbl_d_warrank_t3.Text = Language.GetTextByLanguageId(654);
        lbl_d_warrank_t4.Text = Language.GetTextByLanguageId(143);
        lbl_d_warrank_t5.Text = Language.GetTextByLanguageId(655);
        lbl_d_warranktip.Text = Language.GetTextByLanguageId(656);

        //荣誉度排行
        lbl_guide.Text = Language.GetTextByLanguageId(657);
        lbl_function.Text = Language.GetTextByLanguageId(658);
        lbl_d_pointrank_t1.Text = Language.GetTextByLanguageId(163);
        lbl_d_pointrank_t2.Text = Language.GetTextByLanguageId(164);
        lbl_d_pointrank_t3.Text = Language.GetTextByLanguageId(165);
        lbl_d_pointrank_t4.Text = Language.GetTextByLanguageId(659);
        lbl_d_pointrank_t5.Text = Language.GetTextByLanguageId(655);
        lbl_d_pointtip.Text = Language.GetTextByLanguageId(660);
    }

    public override void InitFontSettingKorea()
    {
        lbl_order.FontSize = 22;
        lbl_war_rank.FontSize = 22;
        lbl_point_rank.FontSize = 22;
        lbl_war_report.FontSize = 22;
    }

    protected override void FirstOpen()
    {
        // Config 8000 is split on ';' and needs at least two parts, which fill the two highlighted
        // values of text 422. With fewer parts, the label keeps its existing text.
        string[] strs = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8000).Split(';');
        if (strs.Length >= 2)
        {
            lbl_target.Text = Language.GetTextByLanguageId(422,
                Const.GetColorString(strs[0], "fdc500"),
                Const.GetColorString(strs[1], "fdc500"));
        }
        //活动开启时间
        lbl_open_time.Text = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8016);
        //攻城战排行提示
        lbl_war_tips.Text = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8017);
        //荣誉度排行奖励次数
        lb_reward_count.Text = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8012);
        //战报提示
        lbl_report_tip.Text = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8021);
        // The cached rank and report lists are cleared on first open, so no stale entries from
        // earlier data are shown.
        CountryWarData.Ins.curPointRankList.Clear();
        CountryWarData.Ins.curReportRankList.Clear();
    }

    public override void Open()
    {
        base.Open();
        // Checking cb_order selects the orders tab, and the checkbox state-change callback then
        // shows page 0 and fills it.
        cb_order.IsChecked = true;
    }

    public override void Update(float deltaTime)
    {
        // While the war is open, the open-time label is rewritten every frame as a countdown. When
        // it closes, OnSelectOrder restores the configured schedule text.
        if (CountryWarMgr.Ins.IsCountryOpen())
        {
            // Uses the same realtimeSinceStartup clock as CountryWarMgr.SetCountryWarEndTime, so
            // leftTime is the remaining seconds. It is truncated to whole seconds for display.
            leftTime = CountryWarMgr.Ins.countryWarEndTime - Time.realtimeSinceStartup;
            lbl_open_time.Text = GameUtil.SpliceString(new string[] { Language.GetTextByLanguageId(423), GameUtil.GetTimeStringFilterHour((int)leftTime) });
        }
    }
    #endregion

    /// <summary>
    /// 攻城战
    /// </summary>
    private void OnSelectOrder()
    {
        // Exactly one of the town list and the not-open hint is visible, depending on whether the
        // war is open.
        bool isOpen = CountryWarMgr.Ins.IsCountryOpen();
        spl_war_view.SetActive(isOpen);
        lbl_notopen.SetActive(!isOpen);
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        if (role != null)
        {
            // The hint text depends on the world level. Once the required level is reached it
            // shows text 424, and below it, text 425 with the required and current levels.
            if (role.worldLevel >= CountryWarData.Ins.countryWarOpenWorldLevel)
            {//当前世界等级达到活动开启要求
                lbl_notopen.Text = Language.GetTextByLanguageId(424);
            }
            else
            {//活动未开启
                lbl_notopen.Text = Language.GetTextByLanguageId(425,
                CountryWarData.Ins.countryWarOpenWorldLevel, role.worldLevel);
            }
        }

        if (isOpen)
        {//国战已开启
            List<TownVo> countryTowns = WorldData.Ins.GetAllCountryWarTownVo();
            ComponentWarOrderItem orderItem = null;
            // Rows are reused by position. Existing pool entries are re-shown and refilled, and
            // new rows are added only when there are more towns than pooled rows.
            for (int i = 0; i < countryTowns.Count; i++)
            {
                orderItem = null;
                if (warOrderList.Count > i)
                {
                    orderItem = warOrderList[i];
                    orderItem.SetActive(true);
                }
                else
                {
                    orderItem = spl_war_view.AddItem<ComponentWarOrderItem>();
                    warOrderList.Add(orderItem);
                }
                if (orderItem != null)
                    orderItem.UpdateItem(countryTowns[i]);
            }
            // Extra pooled rows beyond the town count are hidden. For example, with 6 towns and 8
            // pooled rows, rows 6 and 7 go inactive but stay in the list.
            for (int i = countryTowns.Count; i < warOrderList.Count; i++)
            {
                warOrderList[i].SetActive(false);
            }

            //排序
            SortUtil.Sort(warOrderList);
            //调整层级
            for (int i = 0; i < warOrderList.Count; i++)
            {
                // After sorting, each row is renamed to its sorted position, which sets its order
                // in the scroll panel. Hidden rows are sorted and renamed too.
                warOrderList[i].go.name = i.ToString();
            }
            // Lays out the panel again after rows were added, hidden or renamed.
            spl_war_view.Reposition(true);
        }
        else
        {//活动开启时间
            // When the war is closed, the countdown that Update writes is replaced by the
            // configured schedule text.
            lbl_open_time.Text = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8016);
        }


    }

    /// <summary>
    /// 攻城战排行
    /// </summary>
    private void OnSelectWarRank()
    {
        // Days from today through Saturday, counting today, based on server time. For example,
        // Sunday (0) gives 7, Wednesday (3) gives 4 and Saturday (6) gives 1.
        int leftDays = 6 - (int)Game.Ins.serverTime.DayOfWeek + 1;
        lb_warleft_times.Text = GameUtil.SpliceString(leftDays.ToString(), Language.GetTextByLanguageId(6));
        // The rows are filled later, when the rank response reaches UpdateWarRankViews.
        RankData.Ins.SendGetRankReq(5, 0, 2);
    }

    //活动荣誉度排行
    private void OnSelectPointRank()
    {
        // Old entries are dropped and the wrap is disabled until OnGetPointRankBack sets the new
        // index range.
        isReset = true;
        CountryWarData.Ins.curPointRankList.Clear();
        pointRankWrap.enabled = false;
        for (int i = 0; i < pointRankItems.Length; i++)
        {
            // Gives the rows the indexes 1-N through 0 (with 5 rows, -4 to 0), matching the
            // non-positive realIndex range the wrap uses later.
            pointRankItems[i].SetIndex( i - pointRankItems.Length + 1 );
        }
        //排行榜类型，1 玩家等级，2 战力，3 国家胜场，4 宗教，5 攻城战排行，6 本周荣誉度排行，7 活动荣誉度排行
        RankData.Ins.SendGetRankReq( GetPointRankReqType(), 0, 14 );
    }

    private void OnSelectReport()
    {
        isReset = true;
        CountryWarData.Ins.curReportRankList.Clear();
        // Same reset as the point rank tab: clear the cache, disable the wrap and pre-index the
        // rows 1-N through 0 until OnGetReportRankBack arrives.
        reportRankWrap.enabled = false;
        for (int i = 0; i < reportItems.Length; i++)
        {
            reportItems[i].SetIndex(i - reportItems.Length + 1);
        }
        // Type 8 requests the recent battle reports, with the same 0 and 14 arguments as the honor
        // rank request.
        RankData.Ins.SendGetRankReq(8, 0, 14); // 排行榜类型，1 玩家等级，2 战力，3 国家胜场，4 宗教，5 攻城战排行，6 本周荣誉度排行，7 活动荣誉度排行, 8近期战报
    }

    public void UpdateWarRankViews(List<RankMessageVo> rankList)
    {
        // On the first response, all three rows are switched on, using the first row's active
        // state as the check.
        if (!warRankItems[0].go.activeInHierarchy)
        {
            for (int i = 0; i < warRankItems.Length; i++)
            {
                warRankItems[i].SetActive(true);
            }
        }

        for (int i = 0; i < warRankItems.Length; i++)
        {
            for (int j = 0; j < rankList.Count; j++)
            {
                RankMessageVo rankData = rankList[j];
                // Each row takes the entry whose rank equals its index. A row with no matching
                // entry keeps whatever it showed before.
                if (warRankItems[i].index == rankData.rank)
                {
                    warRankItems[i].UpdateItem(rankData.camp, rankData.contrywarWinCount, rankData.name);
                    break;
                }
            }
        }
    }

    public void OnGetPointRankBack( int count)
    {
        for (int i = 0; i < pointRankItems.Length; i++)
        {
            // Only the first count rows are shown, so a short board hides the rest.
            pointRankItems [i].SetActive( i < count );
        }
        // When the board has fewer entries than the visible rows, there is no need to scroll, so
        // the rows are just re-sorted and repositioned.
        if (count < CountryWarData.Ins.pointRankShowCount)
        {//服务器返回的排行榜数量小于预设显示的数量，初始化显示层级
            pointRankWrap.SortBasedOnScrollMovement();
            spl_point_rank.Reposition(true);
        }
        else
        {
            // On a full page, the first response after a tab switch re-sorts and repositions once,
            // and isReset is cleared so later responses skip this.
            if(isReset)
            {
                isReset = false;
                pointRankWrap.SortBasedOnScrollMovement();
                spl_point_rank.Reposition(true);
            }
            // The wrap is disabled while its bounds are set, then re-enabled. The range 1-count
            // through 0 gives one realIndex per entry; for example, count 14 gives -13 to 0.
            pointRankWrap.enabled = false;
            pointRankWrap.minIndex = 1 - count;
            pointRankWrap.maxIndex = 0;
            pointRankWrap.enabled = true;
        }
    }

    public void OnGetReportRankBack(int count)
    {
        for (int i = 0; i < reportItems.Length; i++)
        {
            reportItems[i].SetActive((i < count));
        }
        // A short report list returns after sorting and does not reposition spl_war_report or
        // change the wrap bounds.
        if (count < CountryWarData.Ins.reportShowCount)
        {//服务器返回的排行榜数量小于预设显示的数量，初始化显示层级
            reportRankWrap.SortBasedOnScrollMovement();
            return;
        }
        // The first full response after a tab switch resets the scroll position once.
        if (isReset)
        {
            isReset = false;
            reportRankWrap.SortBasedOnScrollMovement();
            spl_war_report.Reposition(true);
        }

        // Same bounds rule as the point rank wrap: realIndex runs from 1-count to 0.
        reportRankWrap.enabled = false;
        reportRankWrap.minIndex = 1 - count;
        reportRankWrap.maxIndex = 0;
        reportRankWrap.enabled = true;
    }

    IEnumerator Test()
    {
        yield return new WaitForEndOfFrame();
        reportRankWrap.minIndex = 1 - count;
        reportRankWrap.maxIndex = 0;
        reportRankWrap.enabled = true;
    }

    /// <summary>
    /// UIwrapcontent初始化时调用
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnItemUpdate(GameObject go , int wrapIndex, int realIndex)
    {
        // The recycled GameObject's name is its index in pointRankItems, set in Init. The row is
        // then rebound to the wrap's realIndex and redrawn.
        ComponentPointRankItem item = pointRankItems[int.Parse(go.name)];
        item.SetIndex(realIndex );
        item.UpdateItem();
    }

    private void OnReportUpdate(GameObject go, int wrapIndex, int realIndex)
    {
        // Same lookup as OnItemUpdate, but for report rows, keyed by the name set in Init.
        ComponentWarReportItem item = reportItems[int.Parse(go.name)];
        item.SetIndex(realIndex);
        item.UpdateItem();
    }

    /// <summary>
    /// checkbox状态改变时
    /// </summary>
    /// <param name="checkbox"></param>
    /// <param name="state"></param>
    private void CheckboxStateChange(CCheckbox checkbox, bool state)
    {
        // Only the checked transition acts. The uncheck event from the tab being left is ignored.
        if (state)
        {
            if (checkbox == cb_order)
            {//攻城战
                ShowPage(0);
                OnSelectOrder();
            }
            else if (checkbox == cb_war_rank)
            {//攻城战排行
                ShowPage(1);
                OnSelectWarRank();
            }
            else if (checkbox == cb_point_rank)
            {//活动排行榜
                ShowPage(2);
                // The honor tab sends no request itself. Checking cb_rank_today goes through
                // PointRankCheckBoxStateChage, which sets the tip and calls OnSelectPointRank.
                cb_rank_today.IsChecked = true;
            }
            else if (checkbox == cb_war_report)
            {//战报
                ShowPage(3);
                OnSelectReport();
            }
        }
    }

    private void PointRankCheckBoxStateChage(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            // The tip text comes from config 8018 for today and 8019 for the whole event, and the
            // request type then follows from GetPointRankReqType.
            if (checkbox == cb_rank_today)
            {
                lbl_point_tips.Text = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8018);
            }
            else if (checkbox == cb_rank_total)
            {
                lbl_point_tips.Text = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8019);
            }
            OnSelectPointRank();
        }
    }

    public int GetPointRankReqType()
    {
        // Type 6 is today's (weekly) honor ranking and 7 the event ranking. If neither checkbox is
        // checked, it falls back to 6.
        if(cb_rank_today.IsChecked)
        {
            return 6;   //本周荣誉度排行
        }
        else if(cb_rank_total.IsChecked)
        {
            return 7;   //活动荣誉度排行
        }
        return 6;
    }

    public bool IsPointRankTodayChecked()
    {
        return cb_rank_today.IsChecked;
    }

    private void ShowPage(int index)
    {
        for (int i = 0; i < pages.Length; i++)
        {
            // Only the page with the given index stays active. An index outside 0-3 hides all four
            // pages.
            pages[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// 设置奖励
    /// </summary>
    /// <param name="configId"></param>
    /// <param name="panel"></param>
    private void SetRewards(int configId, CScrollPanel panel)
    {
        // The config string is a ';'-separated list of "itemId|count" entries. For example,
        // "101|5;102|3" adds two item views.
        string[] str = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(configId).Split(';');
        ComponentItemView item;
        for (int i = 0; i < str.Length; i++)
        {
            item = panel.AddItem<ComponentItemView>();
            // Each entry is trimmed before splitting, so spaces around the ';' are allowed.
            // int.Parse throws on a non-numeric field.
            string[] attr = str[i].Trim().Split('|');
            // An entry with fewer than two fields still adds an item view to the panel, but
            // nothing is shown in it.
            if (attr.Length >= 2)
            {
                item.ShowItem(int.Parse(attr[0]), int.Parse(attr[1]), 0.7f);
            }
        }
    }

    public void UpdateOrderItemHp(int cityID)
    {
        // A refresh happens only while the orders tab is checked. Only the first row whose
        // curCityID matches is redrawn.
        if (cb_order.IsChecked)
        {
            for (int i = 0; i < warOrderList.Count; i++)
            {
                if (warOrderList[i].curCityID == cityID)
                {
                    warOrderList[i].UpdateView();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 活动开启或结束时触发
    /// </summary>
    public void OnCountryWarOpenOrEnd(int remainTime)
    {
        // Returns early when the window is closed. Open() later rebuilds the orders tab through
        // cb_order.
        if (!IsOpen)
            return;

        if (cb_order.IsChecked)
        {
            OnSelectOrder();
        }
    }

    private void OnBtnClose(CButton btn)
    {
        Close();
    }

    private void HelpBtnClick(CButton source)
    {
        MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.countryWar, null,string.Empty ,Language.GetTextByLanguageId(426), 22);
    }

    private void OnBtnPrestigeShop (CButton btn)
    {
        // The war window is closed before the shop mediator opens.
        Close();
        MediatorManager.Ins.GetBaseMediator<PrestigeShopMediator>().Open();
    }

    /// <summary>
    /// 跳转到战报界面
    /// </summary>
    public void OpenReportPage()
    {
        // Open() checks cb_order first. The direct handler call then switches to page 3 and
        // requests reports, without checking cb_war_report.
        Open();
        CheckboxStateChange(cb_war_report, true);
    }
}
