/*
 * Runs the ranking window. Four tab buttons, the paging arrows and the look button only send
 * requests through RankData; rows are redrawn when RankData raises UpdateRanklistDelegate, which
 * FirstOpen hooks to UpdateRankUI. Paging state lives on the shared RankData.Ins.curRankVo, so the
 * handlers change curPageIndex there and then ask RankData for that page's range. A fixed set of
 * RankData.Ins.ItemNum row views is built in Init and reused for every page and tab. Pages count
 * from 1 and the player's rank counts from 0.
 */
using System;
using System.Collections.Generic;

public class RankMediator :BaseMediator
{
    #region  物体申明
    private CLabel lbl_title_name;
    private CButton btn_close;
    private CButton btn_myLevel;
    private CSprite sp_levelSelect_icon;
    private CButton btn_myMilitaryStrength;
    private CSprite sp_myMiliSelect_icon;
    private CButton btn_generalMilitaryStrength;
    private CSprite sp_generalMiliSelect_icon;
    private CButton btn_unifyState;
    private CSprite sp_unifyStateSelect_icon;
    private CLabel lbl_my_rank;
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
    private CLabel lbl_person_level;
    private CLabel lbl_battle_fight;
    private CLabel lbl_general_battle;
    private CLabel lbl_union;
    private CLabel lbl_my_rank_tip;
    private CLabel lbl_look;
    #endregion

    /// <summary>
    /// Row views keyed by slot 0 to ItemNum-1, in the order they were added to spl_items.
    /// UpdateRankUI looks them up by the same slot number.
    /// </summary>
    private Dictionary<int,ComponetRankView> dicRankView = new Dictionary<int,ComponetRankView>();
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/rank/panel_rank");
    }

    protected override void GetCom()
    {
        lbl_title_name= panel.GetCom("(Label)lbl_title_name") as CLabel;
		btn_close= panel.GetCom("(Button)btn_close") as CButton;
		btn_myLevel= panel.GetCom("(Button)btn_myLevel") as CButton;
		sp_levelSelect_icon= panel.GetCom("(Sprite)sp_levelSelect_icon") as CSprite;
		btn_myMilitaryStrength= panel.GetCom("(Button)btn_myMilitaryStrength") as CButton;
		sp_myMiliSelect_icon= panel.GetCom("(Sprite)sp_myMiliSelect_icon") as CSprite;
		btn_generalMilitaryStrength= panel.GetCom("(Button)btn_generalMilitaryStrength") as CButton;
		sp_generalMiliSelect_icon= panel.GetCom("(Sprite)sp_generalMiliSelect_icon") as CSprite;
		btn_unifyState= panel.GetCom("(Button)btn_unifyState") as CButton;
		sp_unifyStateSelect_icon= panel.GetCom("(Sprite)sp_unifyStateSelect_icon") as CSprite;
		lbl_my_rank= panel.GetCom("(Label)lbl_my_rank") as CLabel;
		btn_look= panel.GetCom("(Button)btn_look") as CButton;
		btn_left= panel.GetCom("(Button)btn_left") as CButton;
		btn_right= panel.GetCom("(Button)btn_right") as CButton;
		lbl_page_index= panel.GetCom("(Label)lbl_page_index") as CLabel;
		lbl_itemRankTitle= panel.GetCom("(Label)lbl_itemRankTitle") as CLabel;
		lbl_itemNameTitle= panel.GetCom("(Label)lbl_itemNameTitle") as CLabel;
		lbl_itemChangeOneTitle= panel.GetCom("(Label)lbl_itemChangeOneTitle") as CLabel;
		lbl_itemChangeTwoTitle= panel.GetCom("(Label)lbl_itemChangeTwoTitle") as CLabel;
		lbl_itemChangeThreeTitle= panel.GetCom("(Label)lbl_itemChangeThreeTitle") as CLabel;
		spl_items= panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
		lbl_person_level= panel.GetCom("(Label)lbl_person_level") as CLabel;
		lbl_battle_fight= panel.GetCom("(Label)lbl_battle_fight") as CLabel;
		lbl_general_battle= panel.GetCom("(Label)lbl_general_battle") as CLabel;
		lbl_union= panel.GetCom("(Label)lbl_union") as CLabel;
		lbl_my_rank_tip= panel.GetCom("(Label)lbl_my_rank_tip") as CLabel;
		lbl_look= panel.GetCom("(Label)lbl_look") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)MediatorLayerType.GAME_SHOW);
        InitCreateItemListUI();
        btn_close.SetClickDelegate(Close);
        btn_myLevel.SetClickDelegate(BtnClickMyLevel);
        btn_myMilitaryStrength.SetClickDelegate(BtnClickMyMilitaryStrength);
        btn_generalMilitaryStrength.SetClickDelegate(BtnClickGeneralMilitaryStrength);
        btn_unifyState.SetClickDelegate(BtnClickUnifyState);
        btn_left.SetClickDelegate(BtnClickLeftPage);
        btn_right.SetClickDelegate(BtnClickRightPage);
        btn_look.SetClickDelegate(BtnClickLook);

        lbl_person_level.Text = Language.GetTextByLanguageId(1089);
        lbl_battle_fight.Text = Language.GetTextByLanguageId(1090);
        lbl_general_battle.Text = Language.GetTextByLanguageId(1091);
        lbl_union.Text = Language.GetTextByLanguageId(1092);
        lbl_my_rank_tip.Text = Language.GetTextByLanguageId(259) + ":";
        lbl_look.Text = Language.GetTextByLanguageId(1023);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title_name.FontSize = 34;
        lbl_person_level.FontSize = 24;
        lbl_battle_fight.FontSize = 24;
        lbl_general_battle.FontSize = 24;
        lbl_union.FontSize = 24;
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
        // UpdateRankUI runs whenever RankData raises this delegate. Every button handler below
        // only sends a request and relies on this callback to redraw.
        RankData.Ins.UpdateRanklistDelegate += UpdateRankUI;
    }

    private void BtnClickMyLevel(CButton resource)
    {
        // With no ranking loaded, the tab always requests its metadata with 0 as the second
        // argument. With a ranking loaded, it requests only when a different tab is shown, so
        // clicking the active tab sends nothing. The other three tab handlers follow the same
        // rule.
        if(RankData.Ins.curRankVo == null)
        {
            RankData.Ins.SendGetRankMetaReq((int)RankTagType.Level,0);
        }
        else
        {
            if(RankData.Ins.curRankVo.type != (int)RankTagType.Level)
            RankData.Ins.SendGetRankMetaReq((int)RankTagType.Level,0);
        }
    }

    private void BtnClickMyMilitaryStrength(CButton resource)
    {
        if(RankData.Ins.curRankVo == null)
        {
            RankData.Ins.SendGetRankMetaReq((int)RankTagType.Min,0);
        }
        else
        {
            if(RankData.Ins.curRankVo.type != (int)RankTagType.Min)
            RankData.Ins.SendGetRankMetaReq((int)RankTagType.Min,0);
        }
    }

    private void BtnClickGeneralMilitaryStrength(CButton resource)
    {
        if (RankData.Ins.curRankVo == null)
        {
            RankData.Ins.SendGetRankMetaReq((int)RankTagType.General, 0);
        }
        else
        {
            if (RankData.Ins.curRankVo.type != (int)RankTagType.General)
                RankData.Ins.SendGetRankMetaReq((int)RankTagType.General, 0);
        }
    }

    private void BtnClickUnifyState(CButton resource)
    {
        if(RankData.Ins.curRankVo == null)
        {
            RankData.Ins.SendGetRankMetaReq((int)RankTagType.Army,0);
        }
        else
        {
            if(RankData.Ins.curRankVo.type != (int)RankTagType.Army)
            RankData.Ins.SendGetRankMetaReq((int)RankTagType.Army,0);
        }
    }

    private void BtnClickLeftPage(CButton resource)
    {
        RankVo curRankVo = RankData.Ins.curRankVo;
        if(curRankVo != null)
        {
            // Page 1 is the first page, so the left arrow does nothing there.
            if(curRankVo.curPageIndex <= 1) return;
            int maxPageIndex = RankData.Ins.GetMaxPageIndex();
            // curPageIndex is changed on the shared RankVo before the start and end helpers are
            // called. Those helpers take no page argument, so they run after this change.
            curRankVo.curPageIndex--;
            int startIndex = RankData.Ins.GetStartIndexByCurPageIndex();
            int endIndex = RankData.Ins.GetEndIndexByCurPageIndex();
            RankData.Ins.SendGetRankReq(curRankVo.type,startIndex,endIndex);
        }
    }
    private void BtnClickRightPage(CButton resource)
    {
        RankVo curRankVo = RankData.Ins.curRankVo;
        if(curRankVo != null)
        {
            int maxPageIndex = RankData.Ins.GetMaxPageIndex();
            // The right arrow stops at GetMaxPageIndex; on the last page it sends nothing.
            if(curRankVo.curPageIndex >= maxPageIndex)
            return;
            curRankVo.curPageIndex ++;
            int startIndex = RankData.Ins.GetStartIndexByCurPageIndex();
            int endIndex = RankData.Ins.GetEndIndexByCurPageIndex();
            RankData.Ins.SendGetRankReq(curRankVo.type,startIndex,endIndex);
        }
    }
    private void BtnClickLook(CButton resource)
    {
        RankVo curRankVo = RankData.Ins.curRankVo;
        // A myRank of -1 marks a player who is not in this ranking. UpdateRankUI hides the look
        // button in that case, and this branch only logs.
        if(curRankVo != null && curRankVo.myRank != -1)
        {
            int pageIndex = RankData.Ins.GetPageIndexByMyRank();
            // Jumps to the player's page only when that page is found and differs from the shown
            // one; on the same page the click sends nothing.
            if(pageIndex != -1 && curRankVo.curPageIndex != pageIndex)
            {
                curRankVo.curPageIndex = pageIndex;
                int startIndex = RankData.Ins.GetStartIndexByCurPageIndex();
                int endIndex = RankData.Ins.GetEndIndexByCurPageIndex();
                RankData.Ins.SendGetRankReq(curRankVo.type,startIndex,endIndex);
            }
        }
        else
        {
            LogUtil.Log_chq("点击查看时获取不到当前排行榜数据");
        }
    }

    private void InitCreateItemListUI()
    {
        dicRankView.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
        // Creates ItemNum rows in spl_items and stores each one under its slot number. The same
        // rows are reused for every page and tab.
        for(int i=0;i<RankData.Ins.ItemNum;i++)
        {
            var item = spl_items.AddItem<ComponetRankView>();
            dicRankView.Add(i,item);
        }
    }

    public void SetCurEFunctionType(RankTagType state)
    {
        // Opens the window and requests the given tab with 0 as the second argument. The rows are
        // drawn later, when RankData raises UpdateRanklistDelegate.
        Open();
        RankData.Ins.SendGetRankMetaReq((int)state,0);
        
    }

    public void UpdateRankUI()
    {
        // With no RankVo loaded, the window is left as it was.
        RankVo curRankVo = RankData.Ins.curRankVo;
        if(curRankVo !=null)
        {
            // The four Role types are ignored here, so such a list does not change the window's
            // arrows, labels or rows.
            if(curRankVo.type == (int)RankTagType.RoleHero || curRankVo.type == (int)RankTagType.RoleLevelNum||
            curRankVo.type == (int)RankTagType.RoleMilitary||curRankVo.type == (int)RankTagType.RoleMinNum)return;
            int maxPage = RankData.Ins.GetMaxPageIndex();
            // Arrow visibility by page: a single page hides both arrows, page 1 of several shows
            // only the right arrow, and the last page shows only the left arrow. Pages in between
            // show both; for example, page 2 of 3 shows both.
            if(maxPage == 1)
            {
                btn_left.SetActive(false);
                btn_right.SetActive(false);
            }
            else
            {
                if(curRankVo.curPageIndex == 1)
                {
                    btn_left.SetActive(false);
                    btn_right.SetActive(true);
                }
                else if(curRankVo.curPageIndex == maxPage)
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
            // Each tab lights its own selection sprite and switches the three column titles. A
            // type outside the four tabs keeps the previous sprites and titles.
            if(curRankVo.type == (int)RankTagType.Level)
            {
                sp_levelSelect_icon.SetActive(true);
                sp_myMiliSelect_icon.SetActive(false);
                sp_generalMiliSelect_icon.SetActive(false);
                sp_unifyStateSelect_icon.SetActive(false);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(165);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(166);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(167);
            }
            else if(curRankVo.type == (int)RankTagType.Min)
            {
                sp_levelSelect_icon.SetActive(false);
                sp_myMiliSelect_icon.SetActive(true);
                sp_generalMiliSelect_icon.SetActive(false);
                sp_unifyStateSelect_icon.SetActive(false);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(165);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(168);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(167);
            }
            else if(curRankVo.type == (int)RankTagType.General)
            {
                sp_levelSelect_icon.SetActive(false);
                sp_myMiliSelect_icon.SetActive(false);
                sp_generalMiliSelect_icon.SetActive(true);
                sp_unifyStateSelect_icon.SetActive(false);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(169);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(168);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(170);
            }
            else if(curRankVo.type == (int)RankTagType.Army)
            {
                sp_levelSelect_icon.SetActive(false);
                sp_myMiliSelect_icon.SetActive(false);
                sp_generalMiliSelect_icon.SetActive(false);
                sp_unifyStateSelect_icon.SetActive(true);
                lbl_itemChangeOneTitle.Text = Language.GetTextByLanguageId(165);
                lbl_itemChangeTwoTitle.Text = Language.GetTextByLanguageId(171);
                lbl_itemChangeThreeTitle.Text = Language.GetTextByLanguageId(167);
            }
            if(curRankVo.myRank == -1)
            {
              lbl_my_rank.Text = Language.GetTextByLanguageId(172);
              btn_look.SetActive(false);
            }
            else
            {
                // myRank counts from 0, so a rank of 0 is shown as 1.
                lbl_my_rank.Text = (curRankVo.myRank+1).ToString();
                btn_look.SetActive(true);
            }
            // Shown as current/max, for example 2/5.
            lbl_page_index.Text = curRankVo.curPageIndex + "/"+maxPage;
            for(int j=0;j<RankData.Ins.ItemNum;j++)
            {
                // Slots beyond the received list are cleared. For example, with ItemNum 10 and 7
                // entries, slots 7 to 9 get RefreshUI(false, null, ...).
                if(j < curRankVo.rankItemVoList.Count)
                {
                    dicRankView[j].RefreshUI(true,curRankVo.rankItemVoList[j],(RankTagType)curRankVo.type);
                }
                else
                {
                    dicRankView[j].RefreshUI(false,null,(RankTagType)curRankVo.type);
                }
            }
        }
    }
}
