/*
 * Runs the recruit panel, whose tavern and banquet tabs share one grid of ten recruit slots. It
 * sends recruit, gift, invest and release requests through RecruitData, and plays back the results
 * the server pushes in. Init wires components and click delegates. FirstOpen resets per-window
 * state, subscribes to data-change delegates and builds the slots. Open reloads the slots from
 * RecruitManager. The slot views live in RecruitManager.recruitViewList, so each tab's selected
 * index is also a list index. ShowRecruitInfo starts an animation that Update drives: slots appear
 * one at a time, and recruit buttons stay disabled until RecruitManager reports complete or
 * acquire.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecruitMediator : BaseMediator
{
    private CButton btn_help;
    private CButton btn_close;
    /// <summary>
    /// Group list passed to SetGroup for the two tab checkboxes; TabStateChange handles whichever
    /// one becomes checked.
    /// </summary>
    private readonly List<CCheckbox> tabCheckboxList = new List<CCheckbox>();
    private CCheckbox cb_tavern;
    private CSprite sp_redpoint_cb_tavern;
    private CCheckbox cb_banquet;
    private CSprite sp_redpoint_cb_banquet;
    private CButton btn_renown;
    private CLabel lbl_renown;
    private CSprite sp_redpoint_btn_renown;
    private CButton btn_handbook;
    private CSprite sp_redpoint_btn_handbook;

    private CGameObject go_tavern;
    private CGrid grid_tavern;
    /// <summary>
    /// Group list for the ten slot checkboxes. CreateAndInitViewItem clears and refills it, and
    /// ResetRecruitItemView unchecks every entry in it.
    /// </summary>
    private readonly List<CCheckbox> recruitCheckboxList = new List<CCheckbox>();
    private CGameObject go_tavern_cost;
    private CLabel lbl_tavern_cost;
    private CButton btn_tavern;

    private CGameObject go_banquet;
    private CLabel lbl_left_times;
    private CGameObject go_banquet_cost;
    private CLabel lbl_banquet_cost;
    private CButton btn_banquet;

    private CGameObject info;

    /// <summary>
    /// Index into recruitViewList of the slot selected on the tavern tab, with selectBanquetIndex
    /// below doing the same for the banquet tab. -1 means no selection, which GetSelectView turns
    /// into null; FindFirstGeneral sets both back to -1.
    /// </summary>
    private int selectTavernIndex = -1;
    private int selectBanquetIndex = -1;

    /// <summary>
    /// Number of slot views created. Both tabs reuse these same ten views rather than having a grid
    /// each.
    /// </summary>
    private const int RECRUIT_COUNT = 10;
    /// <summary>
    /// Seconds between successive slots entering the appear state in Update. With ten slots, the
    /// first starts at once and the other nine follow at 0.05 s steps, so the last starts about
    /// 0.45 s later.
    /// </summary>
    private const float APPEAR_INTERVAL = 0.05f;

    /// <summary>
    /// Filled by selectGeneralView.CheckGiftEnough through ref; GiftBtnClick sends a gift request
    /// only while this is non-zero.
    /// </summary>
    private int giftItemId;
    /// <summary>
    /// Countdown to the next slot appearing; only Update uses it, and only while an animation runs.
    /// </summary>
    private float timer;
    /// <summary>
    /// complete means idle. ShowRecruitInfo sets start, and RecruitManager.StateUpdate advances it
    /// by ref until it reaches complete or acquire.
    /// </summary>
    private ERecruitViewState eRecruitMediatorState = ERecruitViewState.complete;
    /// <summary>
    /// False while the recruit, gift and invest buttons are locked by an animation. Update
    /// re-enables them once and sets this back to true.
    /// </summary>
    private bool refreshComplete = true;

    private SelectedGeneralViewInfo selectGeneralView;
    private CCheckbox curSelectCheckBox;

    public CLabel lbl_tavern;
    public CLabel lbl_banquet;
    public CLabel lbl_renown_name;
    public CLabel lbl_handbook;
    public CLabel label_tavern_text;
    public CLabel lbl_lefttimes;
    public CLabel lbl_banquet_text;

    public RecruitMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/recruit/panel_recruit");
    }

    protected override void GetCom()
    {
        btn_help = panel.GetCom("(Button)btn_help") as CButton;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        cb_tavern = panel.GetCom("(Checkbox)cb_tavern") as CCheckbox;
        sp_redpoint_cb_tavern = panel.GetCom("(Sprite)sp_redpoint_cb_tavern") as CSprite;
        cb_banquet = panel.GetCom("(Checkbox)cb_banquet") as CCheckbox;
        sp_redpoint_cb_banquet = panel.GetCom("(Sprite)sp_redpoint_cb_banquet") as CSprite;
        btn_renown = panel.GetCom("(Button)btn_renown") as CButton;
        lbl_renown = panel.GetCom("(Label)lbl_renown") as CLabel;
        sp_redpoint_btn_renown = panel.GetCom("(Sprite)sp_redpoint_btn_renown") as CSprite;
        btn_handbook = panel.GetCom("(Button)btn_handbook") as CButton;
        sp_redpoint_btn_handbook = panel.GetCom("(Sprite)sp_redpoint_btn_handbook") as CSprite;

        go_tavern = panel.GetCom("(GameObject)go_tavern");
        grid_tavern = panel.GetCom("(Grid)grid_tavern") as CGrid;
        go_tavern_cost = panel.GetCom("(GameObject)go_tavern_cost");
        lbl_tavern_cost = panel.GetCom("(Label)lbl_tavern_cost") as CLabel;
        btn_tavern = panel.GetCom("(Button)btn_tavern") as CButton;

        go_banquet = panel.GetCom("(GameObject)go_banquet");
        lbl_left_times = panel.GetCom("(Label)lbl_left_times") as CLabel;
        go_banquet_cost = panel.GetCom("(GameObject)go_banquet_cost");
        lbl_banquet_cost = panel.GetCom("(Label)lbl_banquet_cost") as CLabel;
        btn_banquet = panel.GetCom("(Button)btn_banquet") as CButton;

        info = panel.GetCom("(GameObject)info");

        lbl_tavern = panel.GetCom("(Label)lbl_tavern") as CLabel;
        lbl_banquet = panel.GetCom("(Label)lbl_banquet") as CLabel;
        lbl_renown_name = panel.GetCom("(Label)lbl_renown_name") as CLabel;
        lbl_handbook = panel.GetCom("(Label)lbl_handbook") as CLabel;
        label_tavern_text = panel.GetCom("(Label)label_tavern_text") as CLabel;
        lbl_lefttimes = panel.GetCom("(Label)lbl_lefttimes") as CLabel;
        lbl_banquet_text = panel.GetCom("(Label)lbl_banquet_text") as CLabel;
    }

    protected override void Init()
    {
        // Must come first, because every following call dereferences the components fetched here.
        GetCom();
        SetFix((int)CanvasOrder.GenernalRecruit);
        InitDefaultLabel();
        btn_close.SetClickDelegate(Close);
        btn_help.SetClickDelegate(HelpBtnClick);
        tabCheckboxList.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's checkboxes go
        cb_tavern.SetGroup(tabCheckboxList);
        cb_tavern.SetStateChange(TabStateChange);
        cb_banquet.SetGroup(tabCheckboxList);
        cb_banquet.SetStateChange(TabStateChange);
        btn_tavern.SetClickDelegate(RecruitBtnClick);
        btn_banquet.SetClickDelegate(RecruitBtnClick);
        btn_renown.SetClickDelegate(Singleton<RecruitManager>.Ins.RenownBtnClick);
        btn_handbook.SetClickDelegate(Singleton<RecruitManager>.Ins.HandbookBtnClick);
        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget(), 0f, true);
    }

    protected override void FirstOpen()
    {
        // Empties the shared slot list before CreateAndInitViewItem refills it, so list positions
        // match this grid's ten new slots.
        Singleton<RecruitManager>.Ins.recruitViewList.Clear();
        selectTavernIndex = -1;
        selectBanquetIndex = -1;
        giftItemId = 0;
        timer = 0;
        eRecruitMediatorState = ERecruitViewState.complete;
        refreshComplete = true;
        // From here on, data changes call into this mediator: general updates and deletions redraw
        // slots, renown and handbook awards refresh red dots, item changes recheck gifts, and role
        // changes recheck banquet access.
        RecruitData.Ins.updateRecruitGeneralInfoDelegate += UpdateRecruitGeneralInfo;
        RecruitData.Ins.deleteRecruitGeneralInfoDelegate += DeleteRecruitGeneralInfo;
        RecruitData.Ins.updateRecruitRenownDelegate += RefreshRedPoint;
        HandbookData.Ins.updateHandbookAwardDelegate += RefreshRedPoint;
        ItemData.Ins.updateItemDelegate += UpdateItemInfo;
        RoleData.Ins.updateRoleDelegate += UpdateRoleInfo;

        // Order matters here. InitSelectedGeneralInfo creates selectGeneralView, and
        // CheckGiftEnough and ShowGeneralInfo null-check it, so calling them before it exists
        // would silently do nothing.
        CreateAndInitViewItem();
        InitSelectedGeneralInfo();
        CheckGiftEnough();
        UpdateRoleInfo();
        CalcRecruitCost();
        ShowGeneralInfo();
        RefreshRedPoint();
    }

    private void InitDefaultLabel()
    {
        lbl_tavern.Text = Language.GetTextByLanguageId(275);
        lbl_banquet.Text = Language.GetTextByLanguageId(1507);
        lbl_renown_name.Text = Language.GetTextByLanguageId(1508);
        lbl_handbook.Text = Language.GetTextByLanguageId(683);
        label_tavern_text.Text = Language.GetTextByLanguageId(1509);
        lbl_lefttimes.Text = Language.GetTextByLanguageId(1511);
        lbl_banquet_text.Text = Language.GetTextByLanguageId(1512);
    }

    private void InitSelectedGeneralInfo()
    {
        // Clears info first so only one SelectedGeneralViewInfo exists; its gift and invest
        // buttons route back to this mediator.
        info.ClearItem();
        SelectedGeneralViewInfo selectedGeneralViewInfo = info.AddItem<SelectedGeneralViewInfo>();
        selectedGeneralViewInfo.btn_general_gift.SetClickDelegate(GiftBtnClick);
        selectedGeneralViewInfo.btn_general_invest.SetClickDelegate(InvestBtnClick);
        selectGeneralView = selectedGeneralViewInfo;
        selectGeneralView.ShowSelectedGeneralInfo();
    }

    private void CreateAndInitViewItem()
    {
        grid_tavern.ClearItem();
        recruitCheckboxList.Clear();

        // Each slot joins the slot checkbox group, gets its close and advanced-recruit handlers,
        // starts with the advanced button hidden, is drawn in the complete state, and is appended
        // to RecruitManager's list in grid order.
        for (int i = 0; i < RECRUIT_COUNT; i++)
        {
            ComponentRecruitView componentRecruitView = grid_tavern.AddItem<ComponentRecruitView>();
            componentRecruitView.cb_recruit.SetGroup(recruitCheckboxList);
            componentRecruitView.cb_recruit.SetStateChange(TavernRecruitStateChange);
            componentRecruitView.btn_general_close.SetClickDelegate(GeneralCloseBtnClick);
            componentRecruitView.btn_advanced_recruit.SetClickDelegate(AdvancedRecruitBtnClick);
            componentRecruitView.btn_advanced_recruit.SetActive(false);
            componentRecruitView.UpdateInfo(ERecruitViewState.complete);
            Singleton<RecruitManager>.Ins.recruitViewList.Add(componentRecruitView);
        }

        grid_tavern.Reposition();
        // Makes the tavern tab the default selection once the slots exist.
        cb_tavern.IsChecked = true;
    }

    public override void Open()
    {
        base.Open();
        // Reloads slot contents for the currently checked tab every time the window opens, then
        // opens the resources panel alongside.
        RefreshRecruitView();
        MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().Open();
    }

    public void OpenWithTavern()
    {
        // Opens first so the refresh runs, then forces the tavern tab.
        Open();
        cb_tavern.IsChecked = true;
    }

    public override void Close(CButton source = null)
    {
        base.Close(source);
        // After closing, RecruitManager finishes any running animation and unloads the slot
        // textures.
        Singleton<RecruitManager>.Ins.SetComplete();
        Singleton<RecruitManager>.Ins.UnLoadViewTexture();
    }

    public override void Update(float deltaTime)
    {
        // The general speech update runs every frame; everything below runs only while an
        // animation is active.
        Singleton<RecruitManager>.Ins.GeneralSayUpdate(deltaTime);
        if (eRecruitMediatorState != ERecruitViewState.complete)
        {
            Singleton<RecruitManager>.Ins.StateUpdate(deltaTime);
            timer -= deltaTime;

            // When the countdown expires, the next slot for the current tab is set to appear, a
            // sound plays and the countdown restarts. If GetNextStartView returns null, the timer
            // stays at 0 and is checked again next frame.
            if (timer <= 0)
            {
                timer = 0;
                ComponentRecruitView componentRecruitView = Singleton<RecruitManager>.Ins.GetNextStartView(cb_tavern.IsChecked);
                if (componentRecruitView != null)
                {
                    componentRecruitView.eRecruitViewState = ERecruitViewState.appear;
                    SoundManager.Ins.sePlayer.PlaySE("ui_zhaomu");
                    timer = APPEAR_INTERVAL;
                }
            }

            // This overload can move eRecruitMediatorState to complete or acquire. It runs before
            // the button check below, so the switch is seen in the same frame, before the outer
            // condition stops this block from running.
            Singleton<RecruitManager>.Ins.StateUpdate(cb_tavern.IsChecked, ref eRecruitMediatorState);

            // While the lock is pending, the four buttons are disabled every frame. Once the state
            // reaches complete or acquire, they are enabled, the gift check reruns, and the flag
            // stops this block.
            if (!refreshComplete)
            {
                bool hasComplete = false;
                if (eRecruitMediatorState == ERecruitViewState.complete ||
                    eRecruitMediatorState == ERecruitViewState.acquire)
                {
                    hasComplete = true;
                    refreshComplete = true;
                }

                btn_tavern.SetEnable(hasComplete);
                btn_banquet.SetEnable(hasComplete);
                selectGeneralView.btn_general_gift.SetEnable(hasComplete);
                selectGeneralView.btn_general_invest.SetEnable(hasComplete);

                if (hasComplete)
                {
                    CheckGiftEnough();
                }
            }
        }
    }

    private void HelpBtnClick(CButton source)
    {
        MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.recruit, null, string.Empty, Language.GetTextByLanguageId(275), 22);
    }

    private void TabStateChange(CCheckbox checkbox, bool state)
    {
        // Only a newly checked tab matters; the guard below ignores re-checking the tab already
        // shown.
        if (state)
        {
            if (curSelectCheckBox == checkbox)
                return;
            curSelectCheckBox = checkbox;

            if (checkbox == cb_tavern)
            {
                go_tavern.SetActive(true);
                go_tavern_cost.SetActive(true);
                btn_tavern.SetActive(true);
                go_banquet.SetActive(false);
            }
            else if (checkbox == cb_banquet)
            {
                go_banquet.SetActive(true);
                go_tavern_cost.SetActive(false);
                btn_tavern.SetActive(false);

                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.IngotRecruit, 0f);
            }

            // Switching tabs finishes the animation, unloads textures, unchecks every slot, then
            // reloads the slots and the selected-general panel for the new tab.
            ResetRecruitItemView();
            RefreshRecruitView();
            ShowGeneralInfo();
            Singleton<RecruitManager>.Ins.SetComplete();
        }
    }

    private void TavernRecruitStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            // Finds the checked slot's position in the shared list and stores it as the selection
            // of whichever tab is showing.
            for (int i = 0; i < Singleton<RecruitManager>.Ins.recruitViewList.Count; i++)
            {
                ComponentRecruitView componentRecruitView = Singleton<RecruitManager>.Ins.recruitViewList[i];
                if (componentRecruitView.cb_recruit == checkbox)
                {
                    if (cb_tavern.IsChecked)
                    {
                        selectTavernIndex = i;
                    }
                    else
                    {
                        selectBanquetIndex = i;
                    }
                    ShowGeneralInfo();
                    break;
                }
            }
        }
    }

    private void InvestBtnClick(CButton source)
    {
        ComponentRecruitView componentRecruitView = GetSelectView();
        if (componentRecruitView != null)
        {
            if (componentRecruitView.recruitItemInfo != null)
            {
                // Only slots whose item type is 2 send an invest request; any other type or an
                // empty slot does nothing.
                if (componentRecruitView.recruitItemInfo.itemType == 2)
                {
                    RecruitData.Ins.SendGeneralCoinRecruit(componentRecruitView.recruitItemInfo.itemId);
                }
            }
        }
    }

    private void GiftBtnClick(CButton source)
    {
        ComponentRecruitView componentRecruitView = GetSelectView();
        if (componentRecruitView != null)
        {
            if (componentRecruitView.recruitItemInfo != null)
            {
                if (componentRecruitView.recruitItemInfo.itemType == 2)
                {
                    // A zero giftItemId, as left by CheckGiftEnough, blocks the request.
                    if (giftItemId != 0)
                    {
                        RecruitData.Ins.SendGeneralGiftRecruit(componentRecruitView.recruitItemInfo.itemId);
                    }
                }
            }
        }
    }

    private void ResetRecruitItemView()
    {
        // Stops the animation and frees textures before clearing the slot checkboxes; the
        // selection indices are left for FindFirstGeneral to reset.
        Singleton<RecruitManager>.Ins.SetComplete();
        Singleton<RecruitManager>.Ins.UnLoadViewTexture();

        for (int i = 0; i < recruitCheckboxList.Count; i++)
        {
            CCheckbox cb = recruitCheckboxList[i];
            cb.IsChecked = false;
        }
    }

    private void RecruitBtnClick(CButton source)
    {
        if (source == btn_tavern)
        {
            // The tavern path checks item 1000002 against the configured tavern cost, passing a
            // request of type 1 and a Close call as callbacks.
            MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
            {
                RecruitData.Ins.SendGeneralRecruit(1);
            }, 1000002, Singleton<CurConfigManager>.Ins.RecruitTavernBaseCost, () =>
            {
                Close();
            }, false, string.Empty, string.Empty, CloseSacOpenMediatorType.RecruitMedaitor, null);
        }
        else
        {
            // Banquet recruits are blocked once none are left. For example, a config limit of 3
            // with goldRecruitCount 3 leaves 0 and shows an error tip. Without renown info, no
            // count check is made.
            RecruitRenownInfoMessageVo recruitRenownInfoMessageVo = RecruitData.Ins.GetRecruitRenownInfo();
            if(recruitRenownInfoMessageVo != null)
            {
                int banquetCount = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(1820);
                int leftCount = banquetCount - recruitRenownInfoMessageVo.goldRecruitCount;
                if(leftCount <= 0)
                {
                    MediatorManager.Ins.OpenTipsMediator(ConfigManager.Ins.GetErrorCodeDesc(30437));
                    return;
                }
            }

            string spareStr = string.Empty;
            TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(307);
            if (tipsConfigVo != null)
            {
                // The tip text's "%s" placeholder is replaced with the banquet cost before it is
                // passed on.
                spareStr = tipsConfigVo.text.Replace("%s", Singleton<CurConfigManager>.Ins.RecruitBanquetBaseCost.ToString());
            }

            MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
            {
                RecruitData.Ins.SendGeneralRecruit(2);
            }, Const.ITEM_GOLD, Singleton<CurConfigManager>.Ins.RecruitBanquetBaseCost, () =>
            {
                Close();
            }, true, spareStr, Language.GetTextByLanguageId(1116), CloseSacOpenMediatorType.None, null);
        }
    }

    private void GeneralCloseBtnClick(CButton source)
    {
        List<ComponentRecruitView> temp = Singleton<RecruitManager>.Ins.recruitViewList;
        // Finds the slot whose close button was pressed and sends its list index together with the
        // tab code: 1 for tavern, 2 for banquet.
        for (int i = 0; i < temp.Count; i++)
        {
            ComponentRecruitView componentRecruitView = temp[i];
            if(componentRecruitView.btn_general_close == source)
            {
                if (componentRecruitView.recruitItemInfo != null)
                {
                    if (componentRecruitView.recruitItemInfo != null)
                    {
                        if (componentRecruitView.recruitItemInfo.itemType == 2)
                        {
                            RecruitData.Ins.SendGeneralRelieveColumn(i, cb_tavern.IsChecked ? 1 : 2);
                        }
                    }
                }
                break;
            }
        }
    }

    private void AdvancedRecruitBtnClick(CButton source)
    {
        // Advanced recruit is handled only while the tavern tab is shown.
        if (cb_tavern.IsChecked)
        {
            Singleton<RecruitManager>.Ins.AdvancedRecruitBtnClick(source);
        }
    }

    private void UpdateRecruitGeneralInfo(int leaderId)
    {
        Singleton<RecruitManager>.Ins.UpdateRecruitGeneralInfo(leaderId, cb_tavern.IsChecked);
        RefreshRedPoint();
    }

    private void DeleteRecruitGeneralInfo(int leaderId)
    {
        Singleton<RecruitManager>.Ins.DeleteRecruitGeneralInfo(leaderId);
        RefreshRedPoint();
    }

    private void UpdateItemInfo(int itemId)
    {
        // Only changes to these two item ids trigger a gift recheck.
        if (itemId == 1030201 || itemId == 1030202)
        {
            CheckGiftEnough();
        }
    }

    private void UpdateRoleInfo()
    {
        // Returns early before the window is initialised, because the labels and checkboxes below
        // are not fetched yet.
        if(!isInit)
        {
            return;
        }

        lbl_renown.Text = RoleData.Ins.GetCurRole().fame.ToString();
        // The banquet tab is shown and enabled only at or above the configured level. For example,
        // role level 14 against an open level of 15 hides it.
        bool isOpenBanquet = RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.BanquetOpenPlayerLevel;
        cb_banquet.SetActive(isOpenBanquet);
        cb_banquet.Enabled = isOpenBanquet;
        RefreshRedPoint();
    }

    public void ShowRecruitInfo(int type, List<RecruitItemInfoMessageVo> recruitInfoList)
    {
        // Results are ignored unless IsPubBuilt is true. Otherwise the banquet count is refreshed
        // and the animation starts: state start plus a pending lock, which Update then plays out.
        if (!BuildingData.Ins.IsPubBuilt())
        {
            return;
        }
        ShowBanquetTimes();

        eRecruitMediatorState = ERecruitViewState.start;
        refreshComplete = false;
        Singleton<RecruitManager>.Ins.ShowRecruitInfo(ref recruitInfoList);
    }

    public void CoinRecruit(RecruitGeneralInfoMessageVo recruitGeneralInfo)
    {
        selectGeneralView.CoinRecruit(cb_tavern.IsChecked, cb_tavern.IsChecked, recruitGeneralInfo);
    }

    public void GiftRecruit(RecruitGeneralInfoMessageVo recruitGeneralInfo, int critMultiple)
    {
        selectGeneralView.GiftRecruit(cb_tavern.IsChecked, cb_tavern.IsChecked, recruitGeneralInfo, critMultiple);
    }

    public void RelieveView(int type, int index)
    {
        // index is used directly as a position in the shared slot list. The slot's data is cleared
        // and the slot is redrawn empty.
        ComponentRecruitView temp = Singleton<RecruitManager>.Ins.recruitViewList[index];
        temp.recruitItemInfo = null;
        temp.UpdateInfo(ERecruitViewState.complete);
    }

    public void SetTab(ERecruitType eRecruitType)
    {
        // Checking a tab runs TabStateChange, which reloads that tab.
        if (eRecruitType == ERecruitType.tavern)
        {
            cb_tavern.IsChecked = true;
        }
        else
        {
            cb_banquet.IsChecked = true;
        }
    }

    private void RefreshRecruitView()
    {
        Singleton<RecruitManager>.Ins.RefreshRecruitView(cb_tavern.IsChecked);
        Refresh();
    }

    /// <summary>
    /// Declared with new, so a call through a BaseMediator reference reaches the base Refresh, not
    /// this one.
    /// </summary>
    public new void Refresh()
    {
        if (!BuildingData.Ins.IsPubBuilt())
        {
            return;
        }
        BuildingVo pubBuilding = BuildingData.Ins.GetBuilding(9);
        // Requires building entry 9 to exist with a level above zero before slots and costs are
        // updated.
        if (pubBuilding != null && pubBuilding.level > 0)
        {
            Singleton<RecruitManager>.Ins.RefreshAdvancedRecruit(cb_tavern.IsChecked);
            FindFirstGeneral();
            CalcRecruitCost();
            ShowGeneralInfo();
            RefreshOpenGeneralTips();
        }
    }

    private void FindFirstGeneral()
    {
        // Clears both tabs' selections before RecruitManager picks a first general.
        selectTavernIndex = -1;
        selectBanquetIndex = -1;
        Singleton<RecruitManager>.Ins.FindFirstGeneral();
    }

    private void CalcRecruitCost()
    {
        CalcRecruitCost(ERecruitType.tavern);
        CalcRecruitCost(ERecruitType.banquet);
    }

    /// <summary>
    /// Writes the cost label for one tab; each label is skipped when null.
    /// </summary>
    private void CalcRecruitCost(ERecruitType eRecruitType)
    {
        if (eRecruitType == ERecruitType.tavern)
        {
            if (lbl_tavern_cost != null)
            {
                lbl_tavern_cost.Text = Language.GetBigValueString(Singleton<CurConfigManager>.Ins.RecruitTavernBaseCost);
            }
        }
        else
        {
            if (lbl_banquet_cost != null)
            {
                lbl_banquet_cost.Text = Language.GetBigValueString(Singleton<CurConfigManager>.Ins.RecruitBanquetBaseCost);
            }
        }
    }

    private void ShowGeneralInfo()
    {
        if(selectGeneralView != null)
        {
            selectGeneralView.ShowSelectedGeneralInfo();
        }
    }

    private void CheckGiftEnough()
    {
        if(selectGeneralView != null)
        {
            selectGeneralView.CheckGiftEnough(ref giftItemId);
        }
    }

    /// <summary>
    /// Returns the slot selected on the visible tab, or null when that tab's index is -1.
    /// </summary>
    public ComponentRecruitView GetSelectView()
    {
        ComponentRecruitView temp = null;
        int index = -1;
        if (cb_tavern.IsChecked)
        {
            index = selectTavernIndex;
        }
        else
        {
            index = selectBanquetIndex;
        }
        if (index != -1)
        {
            temp = Singleton<RecruitManager>.Ins.recruitViewList[index];
        }
        return temp;
    }

    private void RefreshRedPoint()
    {
        // Each of the four red dots shows exactly while its data source reports a red point.
        sp_redpoint_cb_tavern.SetActive(RecruitData.Ins.HasTavernRedPoint());
        sp_redpoint_cb_banquet.SetActive(RecruitData.Ins.HasBanquetRedPoint());
        sp_redpoint_btn_renown.SetActive(RecruitData.Ins.HasRenownRedPoint());
        sp_redpoint_btn_handbook.SetActive(HandbookData.Ins.HasRedPoint());
    }

    private void RefreshOpenGeneralTips()
    {
        if (selectGeneralView != null)
        {
            selectGeneralView.RefreshOpenGeneralTips();
        }
    }

    public void ShowBanquetTimes()
    {
        lbl_left_times.Text = Singleton<RecruitManager>.Ins.ShowBanquetTimes();
    }

    /// <summary>
    /// Position of the banquet tab's transform, as computed by AssistantMgr.GetGoPos.
    /// </summary>
    public Vector2 BanquetPos
    {
        get
        {
            return AssistantMgr.Ins.GetGoPos(cb_banquet.tf);
        }
    }

    /// <summary>
    /// Reports the banquet tab's checked state, not the tavern tab's.
    /// </summary>
    public bool IsChecked()
    {
        return cb_banquet.IsChecked;
    }

    public bool IsBanquetActivated()
    {
        return cb_banquet.GetActive();
    }
}
