/*
 * Runs the handbook window, which has two tabs: a virtualized grid of generals filtered by rarity,
 * and the reward chains with their claim buttons and accumulated bonuses. Open creates a fixed
 * pool of grid cells and sets up the scroll wrapper before the filters use it. Each filter
 * rebuilds handbookVoList and resets the wrapper's index range; the wrapper then calls
 * OnItemUpdate to bind pooled cells to list entries. The reward tab is rebuilt whenever the
 * HandbookData delegate that FirstOpen subscribes fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图鉴
/// </summary>
public class HandbookMediator : BaseMediator
{
    CButton btn_close;
    CCheckbox cb_handbook;
    CCheckbox cb_award;
    CSprite sp_redpoint_cb_award;
    CGameObject go_handbook;
    CCheckbox cb_all;
    CCheckbox cb_red;
    CCheckbox cb_orange;
    CCheckbox cb_purple;
    CCheckbox cb_blue;
    CCheckbox cb_green;
    CCheckbox cb_white;
    CScrollPanel spl_handbook;
    CGameObject go_award;
    CLabel lbl_award_total;
    CScrollPanel spl_award;

    //中间节点
    CGameObject wrapContent;

    CLabel lbl_d_handbook;
    CLabel lbl_d_award;
    CLabel lbl_d_title;
    CLabel lbl_d_all;
    CLabel lbl_d_red;
    CLabel lbl_d_orange;
    CLabel lbl_d_purple;
    CLabel lbl_d_blue;
    CLabel lbl_d_green;
    CLabel lbl_d_white;

    /// <summary>
    /// Radio groups: the two tab checkboxes share one list, and the seven rarity checkboxes share
    /// the other.
    /// </summary>
    List<CCheckbox> tabCheckboxList = new List<CCheckbox>();
    List<CCheckbox> typeCheckboxList = new List<CCheckbox>();

    /// <summary>
    /// Pooled grid cells. The name of a cell's GameObject is its index in this list, which
    /// OnItemUpdate parses back.
    /// </summary>
    List<ComponentHandbookView> handbookViewList = new List<ComponentHandbookView>();
    List<ComponentHandbookAwardView> awardViewList = new List<ComponentHandbookAwardView>();

    /// <summary>
    /// Number of pooled cells created at once; the wrapper reuses them for any list length.
    /// </summary>
    const int defaultNum = 20;

    /// <summary>
    /// Entries of the current filter, indexed by the list position that OnItemUpdate derives.
    /// </summary>
    List<HandbookVo> handbookVoList = new List<HandbookVo>();
    MultiWarpContent multiWrapContent;

    public HandbookMediator() { }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/handbook/panel_handbook");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        cb_handbook = panel.GetCom("(Checkbox)cb_handbook") as CCheckbox;
        cb_award = panel.GetCom("(Checkbox)cb_award") as CCheckbox;
        sp_redpoint_cb_award = panel.GetCom("(Sprite)sp_redpoint_cb_award") as CSprite;
        go_handbook = panel.GetCom("(GameObject)go_handbook");
        cb_all = panel.GetCom("(Checkbox)cb_all") as CCheckbox;
        cb_red = panel.GetCom("(Checkbox)cb_red") as CCheckbox;
        cb_orange = panel.GetCom("(Checkbox)cb_orange") as CCheckbox;
        cb_purple = panel.GetCom("(Checkbox)cb_purple") as CCheckbox;
        cb_blue = panel.GetCom("(Checkbox)cb_blue") as CCheckbox;
        cb_green = panel.GetCom("(Checkbox)cb_green") as CCheckbox;
        cb_white = panel.GetCom("(Checkbox)cb_white") as CCheckbox;
        spl_handbook = panel.GetCom("(ScrollPanel)spl_handbook") as CScrollPanel;
        go_award = panel.GetCom("(GameObject)go_award");
        lbl_award_total = panel.GetCom("(Label)lbl_award_total") as CLabel;
        spl_award = panel.GetCom("(ScrollPanel)spl_award") as CScrollPanel;

        wrapContent = panel.GetCom("(GameObject)wrapContent");

        lbl_d_handbook = panel.GetCom("(Label)lbl_d_handbook") as CLabel;
        lbl_d_award = panel.GetCom("(Label)lbl_d_award") as CLabel;
        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_all = panel.GetCom("(Label)lbl_d_all") as CLabel;
        lbl_d_red = panel.GetCom("(Label)lbl_d_red") as CLabel;
        lbl_d_orange = panel.GetCom("(Label)lbl_d_orange") as CLabel;
        lbl_d_purple = panel.GetCom("(Label)lbl_d_purple") as CLabel;
        lbl_d_blue = panel.GetCom("(Label)lbl_d_blue") as CLabel;
        lbl_d_green = panel.GetCom("(Label)lbl_d_green") as CLabel;
        lbl_d_white = panel.GetCom("(Label)lbl_d_white") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(130);
        SetMaskActive(false);
        InitDefault();

        //a window loaded again (after a re-login's DestoryWin): the old window's checkboxes go
        tabCheckboxList.Clear();
        typeCheckboxList.Clear();
        cb_handbook.SetGroup(tabCheckboxList);
        cb_handbook.SetStateChange(TabStateChange);
        cb_award.SetGroup(tabCheckboxList);
        cb_award.SetStateChange(TabStateChange);

        cb_all.SetGroup(typeCheckboxList);
        cb_all.SetStateChange(TypeStateChange);
        cb_red.SetGroup(typeCheckboxList);
        cb_red.SetStateChange(TypeStateChange);
        cb_orange.SetGroup(typeCheckboxList);
        cb_orange.SetStateChange(TypeStateChange);
        cb_purple.SetGroup(typeCheckboxList);
        cb_purple.SetStateChange(TypeStateChange);
        cb_blue.SetGroup(typeCheckboxList);
        cb_blue.SetStateChange(TypeStateChange);
        cb_green.SetGroup(typeCheckboxList);
        cb_green.SetStateChange(TypeStateChange);
        cb_white.SetGroup(typeCheckboxList);
        cb_white.SetStateChange(TypeStateChange);

        btn_close.SetClickDelegate(Close);
    }

    void InitDefault()
    {
        lbl_d_handbook.Text = Language.GetTextByLanguageId(683);
        lbl_d_award.Text = Language.GetTextByLanguageId(655);
        lbl_d_title.Text = Language.GetTextByLanguageId(684);
        lbl_d_all.Text = Language.GetTextByLanguageId(685);
        lbl_d_red.Text = Language.GetTextByLanguageId(276);
        lbl_d_orange.Text = Language.GetTextByLanguageId(277);
        lbl_d_purple.Text = Language.GetTextByLanguageId(278);
        lbl_d_blue.Text = Language.GetTextByLanguageId(279);
        lbl_d_green.Text = Language.GetTextByLanguageId(280);
        lbl_d_white.Text = Language.GetTextByLanguageId(686);
    }

    protected override void FirstOpen()
    {
        // An empty handbookViewList makes the next ShowHandbook create fresh cells, so views of an
        // old window are not reused.
        handbookViewList.Clear();
        awardViewList.Clear();

        // From here on, every task update rebuilds the reward tab; HandbookData.Reset is what
        // drops this subscription.
        HandbookData.Ins.updateHandbookAwardDelegate += ShowAward;
        ShowAward();
    }

    public override void Open()
    {
        base.Open();
        // ShowHandbook must run before the filter checkbox is used. Filter reaches
        // InitWarpContent, which dereferences multiWrapContent, and that field is assigned only in
        // CreateDefaultItem.
        ShowHandbook();
        cb_handbook.IsChecked = true;
        cb_all.IsChecked = true;
    }

    public override void Close(CButton source = null)
    {
        base.Close();
        // Only textures are unloaded; the cells stay pooled for the next Open.
        if (handbookViewList != null)
        {
            for (int i = 0; i < handbookViewList.Count; i++)
            {
                handbookViewList[i].textureHandle.UnLoadTexture();
            }
        }
    }

    void TabStateChange(CCheckbox checkbox, bool state)
    {
        // Only the newly checked box acts; the uncheck of the other group member is ignored.
        if (state)
        {
            if (checkbox == cb_handbook)
            {
                go_handbook.SetActive(true);
                go_award.SetActive(false);
            }
            else
            {
                go_handbook.SetActive(false);
                go_award.SetActive(true);
            }
        }
    }

    void TypeStateChange(CCheckbox checkbox, bool state)
    {
        // Each rarity box maps to one ERare, and cb_all uses ERare.none for no filter. Reposition
        // runs after Filter has reset the wrapper.
        if (state)
        {
            if (checkbox == cb_all)
            {
                Filter(ERare.none);
            }
            else if (checkbox == cb_red)
            {
                Filter(ERare.hong);
            }
            else if (checkbox == cb_orange)
            {
                Filter(ERare.cheng);
            }
            else if (checkbox == cb_purple)
            {
                Filter(ERare.zi);
            }
            else if (checkbox == cb_blue)
            {
                Filter(ERare.lan);
            }
            else if (checkbox == cb_green)
            {
                Filter(ERare.lv);
            }
            else if (checkbox == cb_white)
            {
                Filter(ERare.bai);
            }

            spl_handbook.Reposition();
        }
    }

    void AwardBtnClick(CButton source)
    {
        // The clicked button is matched against each row's btn_award to find which stage to claim.
        // The reply updates HandbookData, which in turn fires ShowAward.
        foreach (ComponentHandbookAwardView item in awardViewList)
        {
            if (source == item.btn_award)
            {
                HandbookData.Ins.SendReceiveHandBookTaskReward(item.awardVo.id);
                break;
            }
        }
    }

    void ShowHandbook()
    {
        // Cells are created only when the pool is empty; later opens reuse them.
        bool needInit = (handbookViewList.Count <= 0);
        if (needInit)
        {
            CreateDefaultItem();
        }
    }

    void Filter(ERare eRare)
    {
        handbookVoList.Clear();
        List<HandbookVo> dataList = HandbookData.Ins.GetHandbookList();
        SortUtil.Sort(dataList);

        // With ERare.none, the sorted list itself becomes handbookVoList. This is sound because
        // GetHandbookList returns a new list on each call.
        if (eRare == ERare.none)
        {
            handbookVoList = dataList;
        }
        else
        {
            foreach (HandbookVo handbookVo in dataList)
            {
                if (handbookVo.configVo.eGeneralRare == eRare)
                {
                    handbookVoList.Add(handbookVo);
                }
            }
        }

        InitWarpContent(handbookVoList);
    }

    void ShowAward()
    {
        // Rows are destroyed and rebuilt in full each time. awardViewList is refilled in step with
        // them, so that AwardBtnClick finds the current rows.
        spl_award.ClearItem();
        awardViewList.Clear();

        List<HandbookAwardVo> dataList = HandbookData.Ins.GetHandbookAwardVoList();
        SortUtil.Sort(dataList);

        foreach (HandbookAwardVo item in dataList)
        {
            ComponentHandbookAwardView c = spl_award.AddItem<ComponentHandbookAwardView>();
            UITool.SetAllPanelDepthOffset(130, c.go);
            c.awardVo = item;
            c.UpdateInfo();
            c.btn_award.SetClickDelegate(AwardBtnClick);
            awardViewList.Add(c);
        }

        // The tab's red point shows when any chain has a stage ready to claim; HasRedPoint builds
        // the award list a second time to decide.
        if (HandbookData.Ins.HasRedPoint())
        {
            sp_redpoint_cb_award.SetActive(true);
        }
        else
        {
            sp_redpoint_cb_award.SetActive(false);
        }

        // Bonuses add up over all claimed tasks (receiveProgress >= 1), and each task id is looked
        // up as a HandbookConfigVo. E.g. two claimed stages with decrease 2 and 3 give a decrease
        // total of 5. Tasks without a config are logged and left out.
        int totalDecrease_model = 0;
        int totalLoyalty = 0;
        int totalReputation = 0;
        List<TaskMessageVo> taskMessageVoList = HandbookData.Ins.GetTaskMessageVoList();
        foreach (TaskMessageVo item in taskMessageVoList)
        {
            if (item != null && item.receiveProgress >= 1)
            {
                HandbookConfigVo configVo = ConfigManager.Ins.Get<HandbookConfigVo>(item.taskId);
                if (configVo != null)
                {
                    totalDecrease_model += configVo.decrease;
                    totalLoyalty += configVo.loyalty;
                    totalReputation += configVo.reputation;
                }
                else
                {
                    LogUtil.LogError_sys("ShowAward HandbookConfigVo 未找到：id = " + item.taskId);
                }
            }
        }

        // The three totals fill the language text 601 in this order: decrease, loyalty,
        // reputation.
        lbl_award_total.Text = Const.GetColorString(Language.GetTextByLanguageId(601, totalDecrease_model, totalLoyalty, totalReputation), "bebeb7");
        spl_award.Reposition();
    }

    void CreateDefaultItem()
    {
        // The wrapper is taken from wrapContent and set to call OnItemUpdate for each cell it
        // places.
        multiWrapContent = wrapContent.Go.GetComponent<MultiWarpContent>();
        multiWrapContent.onInitializeItem = OnItemUpdate; // OnItemUpdate是方法名
        handbookViewList.Clear();
        for (int i = 0; i < defaultNum; i++)
        {
            ComponentHandbookView c = wrapContent.AddItem<ComponentHandbookView>();
            // The name records the pool index, e.g. the fifth cell is named "4"; OnItemUpdate
            // parses it to find the view.
            c.go.name = i.ToString();
            c.go.SetActive(true);
            handbookViewList.Add(c);
        }
    }

    void InitWarpContent(List<HandbookVo> dataList)
    {
        // The scroll view moves back to its start and its clip offset is zeroed, so a new filter
        // always begins at the top. The wrapper is disabled while its index range changes and
        // enabled afterwards.
        multiWrapContent.SortBasedOnScrollMovement();
        spl_handbook.tf.localPosition = Vector3.zero;
        spl_handbook.Go.GetComponent<UIPanel>().clipOffset = Vector3.zero;
        spl_handbook.Reposition();
        multiWrapContent.enabled = false;
        InitMinAndMaxIndex(dataList.Count);
        multiWrapContent.enabled = true;
        spl_handbook.Reposition();
    }

    /// <summary>
    /// Limits scrolling to the number of lines the data needs. With 23 entries and perRowOrColNum
    /// 5, multi is 4 and remainder is false; remainder is true only when the division is exact.
    /// That means 5 lines: a horizontal layout gets indexes 0 to 4, and a vertical one gets -4 to
    /// 0.
    /// </summary>
    void InitMinAndMaxIndex(int dataLength)
    {
        //取整运算
        int multi = dataLength / multiWrapContent.perRowOrColNum;
        //取余运算
        bool remainder = dataLength % multiWrapContent.perRowOrColNum == 0;
        if (multiWrapContent.mHorizontal)
        {
            multiWrapContent.minIndex = 0;
            multiWrapContent.maxIndex = (remainder ? multi : multi + 1) - 1;
        }
        else
        {
            multiWrapContent.minIndex = 1 - (remainder ? multi : multi + 1);
            multiWrapContent.maxIndex = 0;
        }
    }

    void OnItemUpdate(GameObject go, int wrapIndex, int realIndex)
    {
        // The vertical range set in InitMinAndMaxIndex is negative, so the absolute value turns
        // realIndex into a list position.
        int realIndex_temp = Mathf.Abs(realIndex);
        // A cell placed past the end of the list is cleared and hidden instead of being bound.
        if (realIndex_temp >= handbookVoList.Count)
        {
            ComponentHandbookView c = handbookViewList[GameUtil.IntParse(go.name)];
            c.Reset();
            go.SetActive(false);
            return;
        }

        ComponentHandbookView componentHandbookView = handbookViewList[GameUtil.IntParse(go.name)];
        HandbookVo vo = handbookVoList[realIndex_temp];

        // A general without player data shows the not-recruited overlay. The flag also goes to the
        // intro window when the cell is clicked.
        if (vo.messageVo != null)
        {
            componentHandbookView.notRecruit = false;
            componentHandbookView.go_general_not_recruited.SetActive(false);
        }
        else
        {
            componentHandbookView.notRecruit = true;
            componentHandbookView.go_general_not_recruited.SetActive(true);
        }

        // The config must be set before UpdateGeneral, which reads it.
        componentHandbookView.leaderConfigVo = vo.configVo;
        componentHandbookView.UpdateGeneral();
        componentHandbookView.go.SetActive(true);
    }
}
