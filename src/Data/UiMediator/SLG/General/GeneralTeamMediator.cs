/*
 * Builds and drives a two-tab panel. One tab holds a row of five team slots that can be dragged
 * onto each other to swap positions; the other holds a scrolling list of every owned general. Init
 * fetches the widgets and creates the slots once. FirstOpen resets per-open state, subscribes to
 * change delegates on the role, item, general and handbook data singletons, selects the general
 * tab and fills both views. Those delegates all lead into RefreshTeam, RefreshGenerals and
 * RefreshRedPoint, which redraw from GeneralData. Team edits only send an edited team array
 * through GeneralData, and the slots are redrawn only when RefreshTeam runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralTeamMediator : BaseMediator
{
    //================== 组件 ==================
    private CButton btn_close;
    private CButton btn_help;
    private CCheckbox cb_team;
    private CSprite sp_redpoint_cb_team; 
    private CCheckbox cb_general;
    private CSprite sp_redpoint_cb_general;
    private CGameObject go_team;
    private CGrid grid_general_team;
    private CGameObject go_general_fighting;
    private CLabel lbl_general_fighting;
    private CGameObject go_general;
    private CScrollPanel spl_general;
    private CButton btn_handbook;
    private CSprite sp_redpoint_btn_handbook;
    private CLabel lbl_d_team;
    private CLabel lbl_d_general;
    private CLabel lbl_d_title;
    private CLabel lbl_d_handbook;

    //================== 变量 ==================
    private List<CCheckbox> checkboxGroup = new List<CCheckbox>();
    /// <summary>
    /// The five slot views, where each view.index is its position in the team array; created once
    /// in Init and reused across opens.
    /// </summary>
    private List<ComponentGeneralTeamView> teamViewList = new List<ComponentGeneralTeamView>();
    /// <summary>
    /// Rebuilt from scratch by every RefreshGenerals; Close walks it to unload textures.
    /// </summary>
    private List<ComponentGeneralView> generalViewList = new List<ComponentGeneralView>();

    /// <summary>
    /// Slot picked by GeneralTeamBtnClick; JoinTeam writes into this position, so it must follow a
    /// slot click, because FirstOpen resets it to -1.
    /// </summary>
    private int curSelectTeamIndex = -1;

    //================== 实现方法 ==================
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_team");
    }

    protected override void GetCom()
    {
        // The `as` casts yield null when the found component is not of the expected type, so the
        // prefab's node names and component types must match these strings.
        this.btn_close = panel.GetCom("(Button)btn_close") as CButton;
        this.btn_help = panel.GetCom("(Button)btn_help") as CButton;
        this.cb_team = panel.GetCom("(Checkbox)cb_team") as CCheckbox;
        this.sp_redpoint_cb_team = panel.GetCom("(Sprite)sp_redpoint_cb_team") as CSprite;
        this.cb_general = panel.GetCom("(Checkbox)cb_general") as CCheckbox;
        this.sp_redpoint_cb_general = panel.GetCom("(Sprite)sp_redpoint_cb_general") as CSprite;
        this.go_team = panel.GetCom("(GameObject)go_team");
        this.grid_general_team = panel.GetCom("(Grid)grid_general_team") as CGrid;
        this.go_general_fighting = panel.GetCom("(GameObject)go_general_fighting");
        this.lbl_general_fighting = panel.GetCom("(Label)lbl_general_fighting") as CLabel;
        this.go_general = panel.GetCom("(GameObject)go_general");
        this.spl_general = panel.GetCom("(ScrollPanel)spl_general") as CScrollPanel;
        this.btn_handbook = panel.GetCom("(Button)btn_handbook") as CButton;
        this.sp_redpoint_btn_handbook = panel.GetCom("(Sprite)sp_redpoint_btn_handbook") as CSprite;
        this.lbl_d_team = panel.GetCom("(Label)lbl_d_team") as CLabel;
        this.lbl_d_general = panel.GetCom("(Label)lbl_d_general") as CLabel;
        this.lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        this.lbl_d_handbook = panel.GetCom("(Label)lbl_d_handbook") as CLabel;
    }

    protected override void Init()
    {
        // Runs first because every later step in Init reads the fields it fills.
        GetCom();
        //a window loaded again (after a re-login's DestoryWin): the old window's items and checkboxes go
        teamViewList.Clear();
        checkboxGroup.Clear();

        SetFix(122);

        InitDefault();

        // Creates the five slots; their indices 0–4 are what the team array is indexed with and
        // what GeneralTeamBtnClick compares against.
        for (int i = 0; i < 5; i++)
        {
            var view = grid_general_team.AddItem<ComponentGeneralTeamView>();
            view.go.name = i.ToString();
            view.btn_general_team.SetClickDelegate(GeneralTeamBtnClick);
            // Clamps a dragged slot to x in -460..460 with y fixed at -30, so slots can only slide
            // along the row; 460 is also the x that GetGeneralFivePos returns.
            view.dragItem.SetLocalPositionLimit(-460, 460, -30, -30);
            view.dragItem.SetStartDragDelegate(StartDrag);
            view.dragItem.SetEndDragDelegate(EndDrag);
            view.dragItem.SetContainerChangeDelegate(ContainerChange);
            view.dragItem.SetReleaseOnContainerDelegate(ReleaseOnContainer);
            // Every drag and click callback maps a view back to the team array through this index,
            // not through the GameObject name.
            view.index = i;
            teamViewList.Add(view);
        }

        //战力特效
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanli_01_da", go_general_fighting.tf, lbl_general_fighting.GetWidget());
        //问号提示
        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget());

        btn_help.SetClickDelegate(HelpBtnClick);
        
        btn_close.SetClickDelegate(Close);
        btn_handbook.SetClickDelegate(HandbookBtnClick);

        // Both checkboxes share one group and the same handlers; the handlers tell them apart by
        // reference to cb_team.
        cb_team.SetGroup(checkboxGroup);
        cb_team.SetStateChange(CheckboxStateChange);
        cb_team.SetOnClick(ClickCheckbox);

        cb_general.SetGroup(checkboxGroup);
        cb_general.SetStateChange(CheckboxStateChange);
        cb_general.SetOnClick(ClickCheckbox);
    }

    private void InitDefault()
    {
        lbl_d_team.Text = Language.GetTextByLanguageId(698);
        lbl_d_general.Text = Language.GetTextByLanguageId(169);
        lbl_d_title.Text = Language.GetTextByLanguageId(699);
        lbl_d_handbook.Text = Language.GetTextByLanguageId(683);
    }

    protected override void FirstOpen()
    {
        // Per-open reset: list views are rebuilt below and no slot is selected yet.
        generalViewList.Clear();
        curSelectTeamIndex = -1;

        //监听
        RoleData.Ins.updateRoleDelegate += RefreshRedPoint;
        // Role level changes and team changes both redraw the slots through UpdateTeam.
        RoleData.Ins.updateRoleLevelDelegate += UpdateTeam;
        ItemData.Ins.updateItemDelegate += UpdateItem;
        GeneralData.Ins.updateTeamFightingDelegate += UpdateTeamFighting;
        GeneralData.Ins.updateTeamDelegate += UpdateTeam;
        GeneralData.Ins.updateGeneralListDelegate += UpdateGeneralList;
        GeneralData.Ins.addGeneralDelegate += AddOrDeleteGeneral;
        GeneralData.Ins.deleteGeneralDelegate += AddOrDeleteGeneral;
        GeneralData.Ins.updateGeneralDelegate += UpdateGeneral;
        HandbookData.Ins.updateHandbookAwardDelegate += RefreshRedPoint;
        
        //默认选中
        SetCurEFunctionType(false);

        //刷新显示
        UpdateTeamFighting();
        // RefreshGenerals and RefreshTeam must run before RefreshRedPoint, because it reads
        // generalViewList and each slot's generalVo, which these two set.
        RefreshGenerals();
        RefreshTeam();
        RefreshRedPoint();
    }

    public override void Open()
    {
        base.Open();

        //打开属性菜单
        MediatorManager.Ins.GetBaseMediator<ResourcesMediatorCopy>().Open();
        // Only while the guide is unfinished, and only at the listed step ids, the team tab is
        // forced on.
        if (GuideMgr.Ins.IsGuideComplete() == false)
        {
            //引导特殊处理
            switch (GuideMgr.Ins.CurGuideStep)
            {
                case 1004020:
                case 1006180:
                case 1009080:

                    cb_team.IsChecked = true;
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Views are kept for the next open; only their loaded textures are released here.
    /// </summary>
    public override void Close(CButton source = null)
    {
        base.Close();
        foreach (var view in teamViewList)
        {
            view.textureHandle.UnLoadTexture();
        }
        foreach (var item in generalViewList)
        {
            item.textureHandle.UnLoadTexture();
        }
        //关闭属性条
        MediatorManager.Ins.GetBaseMediator<ResourcesMediatorCopy>().Close();
    }

    //================== 回调 ==================
    private void HelpBtnClick(CButton source)
    {
        MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.general, null, string.Empty, Language.GetTextByLanguageId(169), 22);
    }

    /// <summary>
    /// Acts only on the checked transition, so the visible page follows whichever checkbox was
    /// checked last; unchecking does nothing.
    /// </summary>
    private void CheckboxStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            if (checkbox == cb_team)
            {
                go_team.SetActive(true);
                go_general.SetActive(false);
            }
            else
            {
                go_team.SetActive(false);
                go_general.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reports the tab click to the assistant as a team-tab or general-tab step.
    /// </summary>
    private void ClickCheckbox(CCheckbox source)
    {
        if (source == cb_team)
        {
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralTeam);
        }
        else
        {
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralGeneral);
        }
    }

    /// <summary>
    /// Looks the slot up by button reference; if no view matches, curSelectTeamIndex keeps its
    /// previous value.
    /// </summary>
    private void GeneralTeamBtnClick(CButton source)
    {
        foreach (var view in teamViewList)
        {
            if (view.btn_general_team == source)
            {
                curSelectTeamIndex = view.index;
                break;
            }
        }
        MediatorManager.Ins.GetBaseMediator<GeneralTeamChangeMediator>().Open();

        // Index 4 is the fifth and last slot.
        if (curSelectTeamIndex == 4)
        {
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralTeamFivePos);
        }
    }

    /// <summary>
    /// The item passed in is the drag item the slot registered (dragStartItem), even when a clone
    /// is the object moving, so this reference comparison finds the slot.
    /// </summary>
    private void StartDrag(GeneralUIDragDropItem dragItem)
    {
        foreach (var view in teamViewList)
        {
            if (view.dragItem == dragItem)
            {
                view.StartDrag();
            }
        }
    }

    /// <summary>
    /// Moves the hover highlight from the old container's slot to the new one; either side may be
    /// null when the pointer is over no container, and then it matches no slot.
    /// </summary>
    private void ContainerChange(UIDragDropContainer oldContainer, UIDragDropContainer newContainer)
    {
        foreach (var view in teamViewList)
        {
            if (view.dropContainer == oldContainer)
            {
                view.OnHover(false);
            }
            if (view.dropContainer == newContainer)
            {
                view.OnHover(true);
            }
        }
    }

    /// <summary>
    /// Example: dragging slot 1 onto slot 3 with team [a,b,c,d,e] swaps the two entries and sends
    /// [a,d,c,b,e]. Dropping a slot on its own container gives oldIndex == newIndex, and the
    /// unchanged team is still sent.
    /// </summary>
    private void ReleaseOnContainer(GeneralUIDragDropItem dragItem, UIDragDropContainer dropContainer)
    {
        int oldIndex = -1;
        int newIndex = -1;
        foreach (var view in teamViewList)
        {
            if (view.dragItem == dragItem)
            {
                oldIndex = view.index;
                view.OnHover(false);
            }
            if (view.dropContainer == dropContainer)
            {
                newIndex = view.index;
                view.OnHover(false);
            }
        }

        // A swap needs both the dragged slot and the target slot to be found among the five views.
        if (oldIndex != -1 && newIndex != -1)
        {
            int[] team = GeneralData.Ins.GetTeam();
            int temp = team[oldIndex];
            team[oldIndex] = team[newIndex];
            team[newIndex] = temp;

            GeneralData.Ins.SendGeneralTeamChange(team);
        }
    }

    /// <summary>
    /// Clears hover on all slots, since the release may have happened away from any container.
    /// </summary>
    private void EndDrag(GeneralUIDragDropItem dragItem)
    {
        foreach (var view in teamViewList)
        {
            view.OnHover(false);
            if (view.dragItem == dragItem)
            {
                view.EndDrag();
            }
        }
    }

    /// <summary>
    /// Opens the info panel for the clicked general, then advances an assistant step only when the
    /// assistant's current step type matches; the second branch also needs a red-rarity general
    /// with grantState 1.
    /// </summary>
    private void GeneralBtnClick(CButton source)
    {
        foreach (var view in generalViewList)
        {
            if (source == view.btn_general)
            {
                MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().Open();
                MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().ShowGeneral(view.generalVo.type, EGeneralInfoTab.none);

                var type = AssistantMgr.Ins.GetCurStepType();
                if (type == 37)
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.GeneralFirst);
                }
                else if (type == 62 && view.generalVo.configVo.eGeneralRare == ERare.hong && view.generalVo.messageVo.grantState == 1)
                {
                    AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.FirstRedGeneral);
                }
            }
        }
    }

    private void HandbookBtnClick(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<HandbookMediator>().Open();
    }

    //================== 业务逻辑 ==================
    public void Refresh()
    {

    }

    /// <summary>
    /// Open runs first; true checks cb_team and false checks cb_general, and CheckboxStateChange
    /// then switches the visible page.
    /// </summary>
    public void SetCurEFunctionType(bool isTeamState)
    {
        Open();
        if (isTeamState)
        {
            cb_team.IsChecked = true;
        }
        else
        {
            cb_general.IsChecked = true;
        }
    }

    private void UpdateTeam()
    {
        // Ignores team updates that arrive before the window is initialised.
        if (isInit == false)
        {
            return;
        }

        RefreshTeam();
        RefreshRedPoint();
    }

    private void RefreshTeam()
    {
        // The loop order does not matter because each view fetches the general for its own index.
        for (int i = teamViewList.Count - 1; i >= 0; i--)
        {
            var view = teamViewList[i];
            view.generalVo = GeneralData.Ins.GetTeamGeneral(view.index);
            view.UpdateGeneral();
        }
    }

    /// <summary>
    /// Example: after clicking slot 2, JoinTeam(t) sets team[2] = t and sends the whole array.
    /// </summary>
    public void JoinTeam(int generalType)
    {
        int[] team = GeneralData.Ins.GetTeam();
        team[curSelectTeamIndex] = generalType;
        GeneralData.Ins.SendGeneralTeamChange(team);
    }

    private void UpdateItem(int itemId)
    {
        // Only these item ids change red points; other item updates are ignored.
        if (itemId == 1030201 || 
            itemId == 1030202 ||
            itemId == 1050101 ||
            itemId == 1050102)
        {
            RefreshRedPoint();
        }
    }

    private void UpdateTeamFighting()
    {
        lbl_general_fighting.Text = GeneralData.Ins.GetFighting().ToString();
    }

    private void UpdateGeneralList()
    {
        RefreshGenerals();
        RefreshRedPoint();
    }

    /// <summary>
    /// Rebuilds the whole list no matter which general was added or removed.
    /// </summary>
    private void AddOrDeleteGeneral(int generalType)
    {
        RefreshGenerals();
        RefreshRedPoint();
    }

    private void RefreshGenerals()
    {
        // Clears both the scroll panel and the view list, so old views never linger next to new
        // ones.
        spl_general.ClearItem();
        generalViewList.Clear();
        var generalVoList = GeneralData.Ins.GetGeneralList();
        // Walks the data list from its end, so the last general in GeneralData becomes the first
        // view added.
        for (int i = generalVoList.Count - 1; i >= 0; i--)
        {
            var generalVo = generalVoList[i];
            var view = spl_general.AddItem<ComponentGeneralView>();
            // Names are the data index padded to two digits: i = 3 gives "03" and i = 12 gives
            // "12".
            view.go.name = i > 9 ? i.ToString() : "0" + i;
            view.btn_general.SetClickDelegate(GeneralBtnClick);

            view.generalVo = generalVo;
            view.UpdateGeneral(false);
            generalViewList.Add(view);
        }
        // Repositions once after all items are added.
        spl_general.Reposition(true);
    }

    /// <summary>
    /// Updates only the slot and list view holding this general, compared by reference; red points
    /// refresh even if the general is not found.
    /// </summary>
    private void UpdateGeneral(int generalType)
    {
        var generalVo = GeneralData.Ins.GetGeneral(generalType);
        if (generalVo != null)
        {
            foreach (var view in teamViewList)
            {
                if (view.generalVo == generalVo)
                {
                    view.UpdateGeneral();
                    break;
                }
            }
            foreach (var view in generalViewList)
            {
                if (view.generalVo == generalVo)
                {
                    view.UpdateGeneral(false);
                    break;
                }
            }
        }
        RefreshRedPoint();
    }

    /// <summary>
    /// Per slot, the main red point shows when GeneralData reports that position empty; the gem and
    /// loyal red points need a seated general. Tab and handbook red points come from the data
    /// singletons' own checks.
    /// </summary>
    private void RefreshRedPoint()
    {
        LogUtil.Log_sl("RefreshRedPoint");
        foreach (var view in teamViewList)
        {
            view.sp_redpoint_btn_general_team.SetActive(GeneralData.Ins.IsTeamLocationEmpty(view.index));

            view.sp_redpoint_btn_general_gem.SetActive(view.generalVo != null && view.generalVo.HasGemRedPoint());
            view.sp_redpoint_btn_general_loyal.SetActive(view.generalVo != null && view.generalVo.HasLoyalRedPoint());
        }
        sp_redpoint_cb_team.SetActive(GeneralData.Ins.HasTeamRedPoint());

        foreach (var view in generalViewList)
        {
            // List views always have a generalVo, because RefreshGenerals assigns one from the
            // data list.
            view.sp_redpoint_btn_general.SetActive(view.generalVo.HasRedPoint());
        }
        sp_redpoint_cb_general.SetActive(GeneralData.Ins.HasGeneralRedPoint());

        sp_redpoint_btn_handbook.SetActive(HandbookData.Ins.HasRedPoint());
    }

    //================== 新手引导 ==================
    public Vector2 CbTeamPos { get { return AssistantMgr.Ins.GetGoPos(cb_team.tf); } }
    public Vector2 CbGeneralPos { get { return AssistantMgr.Ins.GetGoPos(cb_general.tf); } }
    public Vector2 GetFirstGeneralPos()
    {
        // Uses the scroll panel's first child transform, so the list must hold at least one item.
        return AssistantMgr.Ins.GetGoPos(spl_general.tf.GetChild(0));
    }
    public Vector2 GetGeneralFivePos()
    {
        // A fixed local point matching the drag limit's maxX, not read from a view.
        return new Vector2(460, 0);
    }
    /// <summary>
    /// Returns the first slot in teamViewList order whose loyal button is unlocked, otherwise
    /// Vector2.one.
    /// </summary>
    public Vector2 GetFirstLoyalPos()
    {
        foreach (var view in teamViewList)
        {
            if (view.IsLoyalUnLocked())
            {
                return AssistantMgr.Ins.GetGoPos(view.GetBtnLoyalTrans());
            }
        }
        return Vector2.one;
    }
    /// <summary>
    /// Returns the first slot in teamViewList order whose gem button is unlocked, otherwise
    /// Vector2.zero.
    /// </summary>
    public Vector2 GetFirstGemPos()
    {
        foreach (var view in teamViewList)
        {
            if (view.IsGemUnLocked())
            {
                return AssistantMgr.Ins.GetGoPos(view.GetBtnGemTrans());
            }
        }
        return Vector2.zero;
    }
    /// <summary>
    /// Returns the first red-rarity general in display order, which is the reverse of GeneralData's
    /// list order.
    /// </summary>
    public Vector2 GetGeneralListFirstRed()
    {
        foreach (var view in generalViewList)
        {
            if (view.generalVo.configVo.eGeneralRare == ERare.hong)
            {
                return AssistantMgr.Ins.GetGoPos(view.go.transform);
            }
        }
        return Vector2.zero;
    }
    /// <summary>
    /// Page 1 is the team tab and page 2 the general tab; any other value gives false.
    /// </summary>
    public bool IsChecked(int page)
    {
        if (page==2)
        {
            return cb_general.IsChecked;
        }
        else if (page == 1)
        {
            return cb_team.IsChecked;
        }
        return false;
    }
}
