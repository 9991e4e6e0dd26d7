/*
 * Drives a world-map task panel that lists towns under three tabs (attack, defend, side), one
 * ComponentTaskText row per town. AtkTaskData holds the selected tab as shared state. Each tab
 * switch writes that state, recolours the tab titles, swaps the header sprites, clears the scroll
 * panel and the row dictionary, then fills rows from a sorted WorldData list. Rows read the state
 * to pick which player count to show. A clicked row centres the map on its town and closes the
 * panel. The guide region reports screen positions of tabs and rows, so it needs Init and a filled
 * list first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tab state shared by the panel and every row; the panel writes curAtkState before it builds any
/// rows.
/// </summary>
public class AtkTaskData : BaseData
{
    /// <summary>
    /// Looked up through DataManager on each access rather than cached here.
    /// </summary>
    public static AtkTaskData Ins
    { get { return DataManager.Ins.GetBaseData<AtkTaskData>(); } }
    public bool isShowTaskObj;//是否显示任务
    public AtkState curAtkState;
    public override void Reset()
    {
        // Reset returns to the attack tab; isShowTaskObj is left as it is.
        curAtkState = AtkState.atkState;
    }
}
public class AtkTaskMediator : BaseMediator
{
    /// <summary>
    /// Widgets filled by GetCom from the loaded prefab; each stays null until Init runs, and
    /// GetCom's as-casts give null if a name resolves to another type.
    /// </summary>
    private CSprite sp_State_icon;
    private CSprite sp_State_txt_icon;
    private CButton btn_border;
    private CScrollPanel spl_item;
    private CButton btn_atk;
    private CSprite sp_checkmark_atk;
    private CLabel lbl_atk_title;
    private CButton btn_def;
    private CSprite sp_checkmark_def;
    private CLabel lbl_def_title;
    private CButton btn_side;
    private CSprite sp_checkmark_side;
    private CLabel lbl_side_title;
    /// <summary>
    /// Maps townId to its row for the list on screen; cleared together with spl_item on every
    /// rebuild so it never points at rows of an earlier tab. RebelPos walks it.
    /// </summary>
    private Dictionary<int, ComponentTaskText> dicComponentTaskText = new Dictionary<int, ComponentTaskText>();
    public AtkTaskMediator()
    {
        
    }
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/atk_task/panel_world_atk_task");
    }
    protected override void GetCom()
    {
        sp_State_icon = panel.GetCom("(Sprite)sp_State_icon") as CSprite;
        sp_State_txt_icon = panel.GetCom("(Sprite)sp_State_txt_icon") as CSprite;
        btn_border = panel.GetCom("(Button)btn_border") as CButton;
        spl_item = panel.GetCom("(ScrollPanel)spl_item") as CScrollPanel;
        btn_atk = panel.GetCom("(Button)btn_atk") as CButton;
        sp_checkmark_atk = panel.GetCom("(Sprite)sp_checkmark_atk") as CSprite;
        lbl_atk_title = panel.GetCom("(Label)lbl_atk_title") as CLabel;
        btn_def = panel.GetCom("(Button)btn_def") as CButton;
        sp_checkmark_def = panel.GetCom("(Sprite)sp_checkmark_def") as CSprite;
        lbl_def_title = panel.GetCom("(Label)lbl_def_title") as CLabel;
        btn_side = panel.GetCom("(Button)btn_side") as CButton;
        sp_checkmark_side = panel.GetCom("(Sprite)sp_checkmark_side") as CSprite;
        lbl_side_title = panel.GetCom("(Label)lbl_side_title") as CLabel;
    }

    protected override void Init()
    {
        // GetCom must run first: every later line here dereferences the fields it fills.
        GetCom();
        SetFix(62);
        // Clicking the backdrop mask closes the panel.
        maskView.btn_mask.SetClickDelegate(Close);
        btn_atk.SetClickDelegate(BtnClickAtkTask);
        btn_def.SetClickDelegate(BtnClickDefTask);
        btn_side.SetClickDelegate(BtnClickSideTask);
        btn_border.SetClickDelegate(BorderBtnClick);
        btn_border.StateColor(false);

        // Tab titles are set once here from language ids 1170–1172; tab switches change only their
        // colours.
        lbl_atk_title.Text = Language.GetTextByLanguageId(1170);
        lbl_def_title.Text = Language.GetTextByLanguageId(1171);
        lbl_side_title.Text = Language.GetTextByLanguageId(1172);
    }
    public override void InitFontSettingKorea()
    {
        lbl_atk_title.FontSize = 26;
        lbl_def_title.FontSize = 26;
        lbl_side_title.FontSize = 26;
    }
    public override void Open()
    {
        base.Open();
    }
    //打开界面按照指定状态刷新
    public void OpenUIByState(AtkState state)
    {
        // Unlike the tab buttons, this path rebuilds the list even when state equals curAtkState,
        // since RefreshUI(AtkState) has no same-tab check.
        Open();
        RefreshUI(state);
    }
    /// <summary>
    /// Takes the button only to fit the click-delegate signature; the argument is not passed on to
    /// base.Close.
    /// </summary>
    public override void Close(CButton source = null)
    {
        base.Close();
    }
    private void BtnClickAtkTask(CButton source)
    {
        // Clicking the active tab does nothing; only a change rebuilds the list. The attack tab,
        // unlike the other two, triggers no assistant step.
        if (AtkTaskData.Ins.curAtkState != AtkState.atkState)
        {
            RefreshAtkUI();
        }
    }
    private void BtnClickDefTask(CButton source)
    {
        // Same steps as the defend branch of RefreshUI(AtkState); keep both alike when changing
        // either. curAtkState is written before RefreshUI(list) because each row reads it to
        // choose the defender count.
        if (AtkTaskData.Ins.curAtkState != AtkState.defState)
        {
            AtkTaskData.Ins.curAtkState = AtkState.defState;
            sp_checkmark_atk.SetActive(false);
            sp_checkmark_def.SetActive(true);
            sp_checkmark_side.SetActive(false);
            // Colour channels are divided by 255 into Unity's 0–1 range: the selected title gets
            // 246,236,200 and the others 178,145,91 (e.g. 246/255 ≈ 0.965).
            lbl_atk_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            lbl_def_title.SetColor(new Color(246 / 255f, 236 / 255f, 200 / 255f));
            lbl_side_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            sp_State_icon.SetSpriteName("icon_sj_0002_01");
            sp_State_txt_icon.SetSpriteName("word_sj_0002_02");

            // Old rows and their dictionary entries are dropped together before refilling, so the
            // list and dictionary hold only this tab's towns.
            spl_item.ClearItem();
            dicComponentTaskText.Clear();

            List<TownVo> list = WorldData.Ins.GetDefTaskTownVoListBySort();
            RefreshUI(list);

            // The guide step is checked after the rows exist, so any position it asks for refers
            // to the new list.
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.DefendTab, 0);
        }
    }
    private void BtnClickSideTask(CButton resource)
    {
        if (AtkTaskData.Ins.curAtkState != AtkState.sideState)
        {
            // Mirrors the side branch of RefreshUI(AtkState); rows on this tab choose attacker or
            // defender counts by comparing the role's camp with the town's.
            AtkTaskData.Ins.curAtkState = AtkState.sideState;
            sp_checkmark_atk.SetActive(false);
            sp_checkmark_def.SetActive(false);
            sp_checkmark_side.SetActive(true);
            lbl_atk_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            lbl_def_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            lbl_side_title.SetColor(new Color(246 / 255f, 236 / 255f, 200 / 255f));
            sp_State_icon.SetSpriteName("icon_sj_0003_01");
            sp_State_txt_icon.SetSpriteName("word_sj_0002_03");

            spl_item.ClearItem();
            dicComponentTaskText.Clear();

            List<TownVo> list = WorldData.Ins.GetSideTaskTownVoListBySort();
            RefreshUI(list);

            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Border, 0);
        }
    }
    private void BorderBtnClick(CButton source)
    {
        // The border closes the panel only while GuideMgr reports the guide as not complete; after
        // that the click has no effect.
        if (!GuideMgr.Ins.IsGuideComplete())
            Close();
    }
    private void RefreshUI(AtkState state)
    {
        // Attack delegates to RefreshAtkUI; defend and side repeat the button handlers' bodies
        // without their same-tab check.
        if (state == AtkState.atkState)
        {
            RefreshAtkUI();
        }
        else if (state == AtkState.defState)
        {
            AtkTaskData.Ins.curAtkState = AtkState.defState;
            sp_checkmark_atk.SetActive(false);
            sp_checkmark_def.SetActive(true);
            sp_checkmark_side.SetActive(false);
            lbl_atk_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            lbl_def_title.SetColor(new Color(246 / 255f, 236 / 255f, 200 / 255f));
            lbl_side_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            sp_State_icon.SetSpriteName("icon_sj_0002_01");
            sp_State_txt_icon.SetSpriteName("word_sj_0002_02");

            spl_item.ClearItem();
            dicComponentTaskText.Clear();

            List<TownVo> list = WorldData.Ins.GetDefTaskTownVoListBySort();
            RefreshUI(list);

            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.DefendTab, 0);
        }
        else if (state == AtkState.sideState)
        {
            AtkTaskData.Ins.curAtkState = AtkState.sideState;
            sp_checkmark_atk.SetActive(false);
            sp_checkmark_def.SetActive(false);
            sp_checkmark_side.SetActive(true);
            lbl_atk_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            lbl_def_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
            lbl_side_title.SetColor(new Color(246 / 255f, 236 / 255f, 200 / 255f));
            sp_State_icon.SetSpriteName("icon_sj_0003_01");
            sp_State_txt_icon.SetSpriteName("word_sj_0002_03");

            spl_item.ClearItem();
            dicComponentTaskText.Clear();

            List<TownVo> list = WorldData.Ins.GetSideTaskTownVoListBySort();
            RefreshUI(list);
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Border, 0);
        }
        else
        {
            // An unknown state only logs; the panel keeps whatever it showed before.
            LogUtil.LogError_sys("没有该任务面板类型：" + state);
        }
    }
    public void RefreshAtkUI()
    {
        // Public entry that forces the attack tab and rebuilds without a same-tab check; no
        // assistant step follows.
        AtkTaskData.Ins.curAtkState = AtkState.atkState;
        sp_checkmark_atk.SetActive(true);
        sp_checkmark_def.SetActive(false);
        sp_checkmark_side.SetActive(false);
        lbl_atk_title.SetColor(new Color(246 / 255f, 236 / 255f, 200 / 255f));
        lbl_def_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
        lbl_side_title.SetColor(new Color(178 / 255f, 145 / 255f, 91 / 255f));
        sp_State_icon.SetSpriteName("icon_sj_0001_01");
        sp_State_txt_icon.SetSpriteName("word_sj_0002_01");

        spl_item.ClearItem();
        dicComponentTaskText.Clear();

        List<TownVo> list = WorldData.Ins.GetAtkTaskTownVoListBySort();
        RefreshUI(list);
    }
    private void RefreshUI(List<TownVo> townList)
    {
        // Adds one row per town in list order; an empty list leaves the panel empty and still
        // repositions.
        for (int i = 0; i < townList.Count; i++)
        {
            ComponentTaskText componentTaskText = spl_item.AddItem<ComponentTaskText>();
            // Only the first row for a townId is registered; a repeated town still gets a row, but
            // RebelPos will not see it.
            if (!dicComponentTaskText.ContainsKey(townList[i].townId))
                dicComponentTaskText.Add(townList[i].townId, componentTaskText);
            // Rows read curAtkState, so callers must set it before this call, as every caller here
            // does.
            componentTaskText.RefreshUI(AtkTaskData.Ins.curAtkState, townList[i]);
            componentTaskText.btn_item.SetClickDelegate(componentTaskText.BtnClickTaskText);
            var cityState = WorldData.Ins.getCityRealState(townList[i].townId, townList[i].messageVo);
            // Rebel towns get a name colour of 118,24,196 with both gradient ends set to white;
            // other rows keep the prefab's styling.
            if (cityState == RealState.rebelState)
            {
                componentTaskText.lbl_name.SetColor(new Color(118 / 255f, 24 / 255f, 196 / 255f));
                componentTaskText.lbl_name.uiLabel.gradientTop = Color.white;
                componentTaskText.lbl_name.uiLabel.gradientBottom = Color.white;
            }
        }
        // Layout runs once after all rows are added rather than per row.
        spl_item.Reposition();
    }
    /// <summary>
    /// 是否有攻城任务
    /// </summary>
    /// <returns></returns>
    public bool HadAtkTask()
    {
        // Scans the world map's town views, not this panel's list, and returns true at the first
        // town in nationAttackState or rebelState; false when the map mediator is absent or none
        // match.
        bool had = false;
        WorldMapMediator worldMapMediator = MediatorManager.Ins.GetBaseMediator<WorldMapMediator>();
        if (worldMapMediator != null)
        {
            foreach (var item in worldMapMediator.dicTownId_View.Values)
            {
                if (item.curCityState == RealState.nationAttackState
                    || item.curCityState == RealState.rebelState)
                {

                    had = true;
                    break;
                }

            }
        }
        return had;
    }
     
    #region 引导
    public Vector2 FirstAtkTaskPos()//第一个攻城任务位置
    {
       // Needs at least one row in spl_item, since Unity's GetChild(0) throws on a transform with
       // no children; the result is shifted 20 units up on y.
       return AssistantMgr.Ins.GetGoPos(spl_item.tf.GetChild(0))+ new Vector2(0,20);
    }
    public Vector2 BtnSidePos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_side.tf); }
    }
    public Vector2 BtnDefPos//防守
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_def.tf); }
    }
    public Vector2 FirstSideTaskPos()
    {
        // Same first-row lookup without the 20-unit shift; it also needs a non-empty list.
        return AssistantMgr.Ins.GetGoPos(spl_item.tf.GetChild(0));
    }
    public Vector2 RebelPos()
    {
        // Vector2.one serves as the not-found result, both when there is no current role and when
        // no row's town is in rebelState for the role's camp.
        RoleMessageVo roleMessage = RoleData.Ins.GetCurRole();
        if (roleMessage == null)
            return Vector2.one;
        TownVo townVo = null;
        // index counts every dictionary entry visited, including ones whose TownVo lookup returned
        // null.
        int index = 0;
        foreach (var item in dicComponentTaskText)
        {
            townVo =WorldData.Ins.GetTownVo(item.Value.TownID);
            if (townVo!=null)
            {
                if (WorldData.Ins.getCityRealState(roleMessage.camp, townVo.messageVo) == RealState.rebelState)
                {
                    // From the fifth entry on, the list is scrolled before the position is read:
                    // dragOffset.y = (index / 2 − 2) * 110 − 5 with integer division, so index 4
                    // gives −5, index 6 gives 105 and index 9 gives 215.
                    if (index >= 4)
                    {
                        spl_item.dragOffset = new Vector2(0, (index / 2 - 2) * 110 - 5);
                    }
                    return AssistantMgr.Ins.GetGoPos(item.Value.go.transform);
                }
            }
            index++;
        }
        return Vector2.one;
    }
    #endregion
}
/// <summary>
/// One town row in the task list; TownID is set by RefreshUI and read by the click handler and by
/// AtkTaskMediator.RebelPos.
/// </summary>
public class ComponentTaskText : BaseComponentView
{
    public CLabel lbl_name;
    public CButton btn_item;
    public CSprite sp_icon;
    public CLabel lbl_number;
    public CSprite sp_conquer_state;
    public int TownID;

    protected override void GetCom()
    {
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        btn_item = panel.GetCom("(Button)btn_item") as CButton;
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        lbl_number = panel.GetCom("(Label)lbl_number") as CLabel;
        sp_conquer_state = panel.GetCom("(Sprite)sp_conquer_state") as CSprite;
    }
    public override void InitFontSettingKorea()
    {
        lbl_number.FontSize = 14;
        lbl_name.FontSize = 26;
    }
    public void BtnClickTaskText(CButton source)
    {
        // Centres the map on this row's town, closes the task panel, then advances the guide:
        // ClickRebel when the assistant's current event id is 30025, CityWarFirstPos otherwise.
        MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(this.TownID, DirectArrowState.CityDirect);
        MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().Close(source);
       
        if (AssistantMgr.Ins.curEventID == 30025)
        {
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.ClickRebel);
        }
        else
        {
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.CityWarFirstPos);
        }
    }
    public void RefreshUI(AtkState state, TownVo townVo)
    {
        // With a null townVo, messageVo or configVo the row is left untouched, keeping its earlier
        // texts and TownID.
        if (townVo != null && townVo.messageVo != null && townVo.configVo != null)
        {
            TownID = townVo.townId;
            lbl_name.Text = townVo.configVo.name;
            // Attack shows atkPlayers after text 260; defend shows defPlayers after text 261.
            if (state == AtkState.atkState)
            {
                lbl_number.Text = Language.GetTextByLanguageId(260) + "：" + townVo.messageVo.atkPlayers;
            }
            else if (state == AtkState.defState)
            {
                lbl_number.Text = Language.GetTextByLanguageId(261) + "：" + townVo.messageVo.defPlayers;
            }
            else // state == AtkState.sideState
            {
                // Side tab: towns of the role's own camp show defenders and others show attackers;
                // with no current role, lbl_number keeps its previous text.
                RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                if (roleMessageVo != null)
                {
                    if (roleMessageVo.camp == townVo.messageVo.camp)
                        lbl_number.Text = Language.GetTextByLanguageId(261) + "：" + townVo.messageVo.defPlayers;
                    else
                        lbl_number.Text = Language.GetTextByLanguageId(260) + "：" + townVo.messageVo.atkPlayers;
                }
            }

            //城池图标
            string sp = "pic_sj_000" + townVo.messageVo.towntap +
                "_0" + townVo.messageVo.camp;
            // The sprite name joins towntap and camp, e.g. towntap 2 and camp 3 give
            // pic_sj_0002_03.
            sp_icon.SetSpriteName(sp);
            // Each town type 1–4 gets its own icon offset; any other towntap leaves the icon where
            // it was.
            if (townVo.messageVo.towntap == 1)
            {
                sp_icon.Position = new Vector3(-8, 48, 0);
            }
            else if (townVo.messageVo.towntap == 2)
            {
                sp_icon.Position = new Vector3(-14, 38, 0);
            }
            else if (townVo.messageVo.towntap == 3)
            {
                sp_icon.Position = new Vector3(-14, 26, 0);
            }
            else if (townVo.messageVo.towntap == 4)
            {
                sp_icon.Position = new Vector3(-14, 20, 0);
            }

            //征服状态
            sp_conquer_state.SetActive(false);
            // The badge was hidden just above, so it shows only for towns ConquerData marks;
            // status 7 selects the _01 sprite and every other status the _02 sprite.
            if (ConquerData.Ins.IsToBeConquered(this.TownID))
            {
                sp_conquer_state.SetActive(true);
                if (townVo.messageVo.status == 7)
                {                //被征服方：
                    sp_conquer_state.SetSpriteName("ui_zfz_0001_01");
                }
                else
                {               //征服方: 
                    sp_conquer_state.SetSpriteName("ui_zfz_0001_02");
                }
            }
        }
    }
}
