/*
 * Drives the ranking activity window. SetCurEFunctionType opens it and sends a meta request for
 * the chosen type with RankData.rankActivityId. RankData answers by requesting the first page, and
 * when that page arrives it invokes UpdateRanklistDelegate, which this mediator joined in
 * FirstOpen, so UpdateRankUI redraws. The page buttons and the look button change
 * curRankVo.curPageIndex before asking for the new slice, because RankData only fires the refresh
 * for replies whose first rank falls on the current page. One fixed set of ItemNum row views is
 * created once and reused for every page and type.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 排行榜活动界面
/// </summary>
public class RankActivityMediator:BaseMediator
{
    private CLabel lbl_title_name;
    private CButton btn_close;
    private CLabel lbl_my_rank;
    private CLabel lbl_my_rank_tip;
    private CButton btn_look;
    private CButton btn_left;
    private CButton btn_right;
    private CLabel lbl_page_index;
    private CLabel lbl_itemRankTitle;
    private CLabel lbl_itemNameTitle;
    private CLabel lbl_itemChangeOneTitle;
    private CLabel lbl_itemChangeTwoTitle;
    private CLabel lbl_itemChangeThreeTitle;
    private CScrollPanel spl_items;
    private CLabel lbl_look;

    /// <summary>
    /// Row views keyed 0 to ItemNum-1 in list order; UpdateRankUI indexes it directly, so it must
    /// hold exactly ItemNum entries.
    /// </summary>
    private Dictionary<int, ComponetRankView> dicRankView = new Dictionary<int, ComponetRankView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/rank/panel_activity_rank");
    }

    protected override void GetCom()
    {
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_my_rank = panel.GetCom("(Label)lbl_my_rank") as CLabel;
        btn_look = panel.GetCom("(Button)btn_look") as CButton;
        btn_left = panel.GetCom("(Button)btn_left") as CButton;
        btn_right = panel.GetCom("(Button)btn_right") as CButton;
        lbl_page_index = panel.GetCom("(Label)lbl_page_index") as CLabel;
        lbl_itemRankTitle = panel.GetCom("(Label)lbl_itemRankTitle") as CLabel;
        lbl_itemNameTitle = panel.GetCom("(Label)lbl_itemNameTitle") as CLabel;
        lbl_itemChangeOneTitle = panel.GetCom("(Label)lbl_itemChangeOneTitle") as CLabel;
        lbl_itemChangeTwoTitle = panel.GetCom("(Label)lbl_itemChangeTwoTitle") as CLabel;
        lbl_itemChangeThreeTitle = panel.GetCom("(Label)lbl_itemChangeThreeTitle") as CLabel;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        lbl_my_rank_tip= panel.GetCom("(Label)lbl_my_rank_tip") as CLabel;
        lbl_look = panel.GetCom("(Label)lbl_look") as CLabel;
    }

    protected override void Init()
    {
        // GetCom runs first so spl_items and the buttons exist for the row creation and delegate
        // wiring that follow.
        GetCom();
        SetFix(103);
        InitCreateItemListUI();
        btn_close.SetClickDelegate(Close);
        btn_left.SetClickDelegate(BtnClickLeftPage);
        btn_right.SetClickDelegate(BtnClickRightPage);
        btn_look.SetClickDelegate(BtnClickLook);
        // Only the static captions are set here; the title and column captions depend on the
        // ranking type and are set in UpdateRankUI.
        lbl_my_rank_tip.Text = Language.GetTextByLanguageId(259) + ":";
        lbl_look.Text= Language.GetTextByLanguageId(1023);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title_name.FontSize = 34;
        lbl_my_rank_tip.FontSize = 20;
        lbl_my_rank.FontSize = 20;
        lbl_look.FontSize = 24;
        lbl_page_index.FontSize = 18;
        lbl_itemRankTitle.FontSize = 24;
        lbl_itemNameTitle.FontSize = 24;
        lbl_itemChangeOneTitle.FontSize = 24;
        lbl_itemChangeTwoTitle.FontSize = 24;
        lbl_itemChangeThreeTitle.FontSize = 24;
    }
    protected override void FirstOpen()
    {
        // Subscribed once, on first open; RankData.Reset sets the delegate to null, which drops
        // this subscription.
        RankData.Ins.UpdateRanklistDelegate += UpdateRankUI;
    }

    /// <summary>
    /// Opens the window, then sends the meta request; nothing is drawn until both the meta reply
    /// and the first page reply have come back.
    /// </summary>
    public void SetCurEFunctionType(RankTagType state)
    {
        Open();
        RankData.Ins.SendGetRankMetaReq((int)state, RankData.Ins.rankActivityId);
    }

    private void BtnClickLeftPage(CButton resource)
    {
        RankVo rankVo = RankData.Ins.curRankVo;
        if (rankVo != null)
        {
            // Page indexes are 1-based; page 1 has no previous page.
            if (rankVo.curPageIndex <= 1)
            {
                return;
            }
            // The index moves before the request so RankData's page check accepts the reply; start
            // and end come from the new index, e.g. going back to page 1 asks for 0 to 6.
            rankVo.curPageIndex--;
            int start = RankData.Ins.GetStartIndexByCurPageIndex();
            int end = RankData.Ins.GetEndIndexByCurPageIndex();
            RankData.Ins.SendGetRankReq(rankVo.type, start, end);
        }
    }

    private void BtnClickRightPage(CButton resource)
    {
        RankVo rankVo = RankData.Ins.curRankVo;
        if (rankVo != null)
        {
            // With rankSize 20 there are 3 pages: on page 3 the click does nothing, and on page 2
            // it moves to page 3 and asks for indexes 14 to 19.
            int maxPageIndex = RankData.Ins.GetMaxPageIndex();
            if (rankVo.curPageIndex >= maxPageIndex)
            {
                return;
            }
            rankVo.curPageIndex++;
            int start = RankData.Ins.GetStartIndexByCurPageIndex();
            int end = RankData.Ins.GetEndIndexByCurPageIndex();
            RankData.Ins.SendGetRankReq(rankVo.type, start, end);
        }
    }

    private void BtnClickLook(CButton resource)
    {
        RankVo rankVo = RankData.Ins.curRankVo;
        // Jumps to the page holding the player's own rank, e.g. myRank 9 is place 10, on page 2
        // (indexes 7 to 13); no request is sent if that page is already shown.
        if (rankVo != null && rankVo.myRank != -1)
        {
            int pageIndex = RankData.Ins.GetPageIndexByMyRank();
            if (pageIndex != -1)
            {
                if (rankVo.curPageIndex != pageIndex)
                {
                    rankVo.curPageIndex = pageIndex;
                    int start = RankData.Ins.GetStartIndexByCurPageIndex();
                    int end = RankData.Ins.GetEndIndexByCurPageIndex();
                    RankData.Ins.SendGetRankReq(rankVo.type, start, end);
                }
            }
        }
        else
        {
            // Reached when no ranking data is loaded or the player is unranked (myRank -1).
            LogUtil.Log_chq("点击查看时获取不到当前排行榜数据");
        }
    }

    /// <summary>
    ///初始化创建UI列表 
    /// </summary>
    private void InitCreateItemListUI()
    {
        // ItemNum rows are made because each page holds at most ItemNum entries.
        for (int i = 0; i < RankData.Ins.ItemNum; i++)
        {
            ComponetRankView itemO = spl_items.AddItem<ComponetRankView>();
            dicRankView.Add(i, itemO);
        }
    }

    /// <summary>
    /// 刷新整个排行信息
    /// </summary>
    public void UpdateRankUI()
    {
        RankVo rankVo = RankData.Ins.curRankVo;
        if (rankVo != null)
        {
            // Replies for MyArenaRankType, MyWorldArenaRankType, Pass2RankType and Pass3RankType
            // are ignored, leaving the window as it was.
            if(rankVo.type== (int)RankTagType.MyArenaRankType||rankVo.type== (int)RankTagType.MyWorldArenaRankType
                ||rankVo.type== (int)RankTagType.Pass2RankType||rankVo.type== (int)RankTagType.Pass3RankType)
            {
                return;
            }
            int totalPageIndex = RankData.Ins.GetMaxPageIndex();
            // One page, which includes an empty ranking, hides both arrows; otherwise the first
            // page hides left, the last page hides right, and middle pages show both.
            if(totalPageIndex==1)
            {
                btn_left.SetActive(false);
                btn_right.SetActive(false);
            }
            else
            {
                if(rankVo.curPageIndex==1)
                {
                    btn_left.SetActive(false);
                    btn_right.SetActive(true);
                }
                else if(rankVo.curPageIndex== totalPageIndex)
                {
                    btn_left.SetActive(true);
                    btn_right.SetActive(false);
                }
                else
                {
                    btn_left.SetActive(true);
                    btn_right.SetActive(true);
                }
            }
            lbl_itemRankTitle.Text = Language.GetTextByLanguageId(163);
            lbl_itemNameTitle.Text = Language.GetTextByLanguageId(164);
            // Only the four types below set the title and value column captions; any other type
            // keeps the captions already shown.
            if(rankVo.type== (int)RankTagType.MyRankType)
            {
                lbl_title_name.Text = Language.GetTextByLanguageId(1145);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(165);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(166);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(167);
            }
            else if(rankVo.type== (int)RankTagType.MyMilitalyType)
            {
                lbl_title_name.Text = Language.GetTextByLanguageId(167);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(165);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(168);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(167);
            }
            else if (rankVo.type == (int)RankTagType.UnifyStateType)
            {
                lbl_title_name.Text = Language.GetTextByLanguageId(1147);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(165);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(1148);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(167);
            }
            else if (rankVo.type == (int)RankTagType.LevelRankType)
            {
                lbl_title_name.Text = Language.GetTextByLanguageId(1149);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(165);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(1150);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(167);
            }
            // myRank -1 means unranked, so a fixed text is shown and the look button hidden;
            // otherwise the 0-based rank is shown 1-based, e.g. 0 as "1".
            if (rankVo.myRank == -1)
            {
                lbl_my_rank.Text = Language.GetTextByLanguageId(172);
                btn_look.SetActive(false);
            }
            else
            {
                lbl_my_rank.Text = (rankVo.myRank + 1).ToString();
                btn_look.SetActive(true);
            }
            // E.g. page 2 of 3 shows "2/3".
            lbl_page_index.Text = rankVo.curPageIndex + "/" + totalPageIndex;
            // Row i shows the i-th entry of the current page; rows past the end of a short last
            // page are hidden, e.g. 6 entries leave row 6 hidden.
            for(int i = 0; i < RankData.Ins.ItemNum; i++)
            {
                if (i < rankVo.rankItemVoList.Count)
                {
                    dicRankView[i].RefreshUI(true, rankVo.rankItemVoList[i], (RankTagType)rankVo.type);
                }
                else
                {
                    dicRankView[i].RefreshUI(false, null, (RankTagType)rankVo.type);
                }
            }
        }
    }
}
