/*
 * Shows one building's on-map widget: its name, level, state, build-event button, product bubble,
 * trader panel and animated effects. GetCom looks up each child control by a "(Type)name" key.
 * UpdateInfo then redraws everything from buildingVo by state and finishes with
 * ChangeBuildingBtnIcon and RefreshProduct, each of which may replace the building sprite set
 * before it. The trade methods read TradeData's current queue to drive the trader panel and the
 * silver effect. Effects are created through EffectManager the first time they are shown, cached
 * in private fields and later only toggled, and they stay hidden while BuildingData reports a
 * building-event effect for this building.
 */
using UnityEngine;

public class ComponentBuildingView : BaseComponentView
{
    public CButton btn_building;
    public CGameObject go_building_arrow_effect;
    public CSprite sp_tip;
    public CSprite sp_can_build;
    public CGameObject go_on_building_effect;
    public CGameObject go_on_building_effect_farm;
    public CGameObject go_on_building_effect_other;
    public CButton btn_extend_board;
    public CGrid grid_function_buttons;
    public CButton btn_product;
    public CLabel lbl_product;
    public CButton btn_accelerate;
    public CGameObject go_acclerate_arrow_effect;
    public CLabel lbl_hammer_num;
    public CButton btn_fast_function;
    public CGameObject go_fast_function_arrow_effect;
    public CGameObject go_building_info;
    public CLabel lbl_name;
    public CLabel lbl_lvl;
    public CGameObject go_lvl_bg;
    public CProgressBar pb_time;
    public CSprite sp_assistant_icon;
    public CLabel lbl_time;
    public CButton btn_stop;
    public CProgressBar pb_stele_count;
    public CLabel lbl_stele_count;
    public CLabel lbl_state;
    public CGameObject go_Trade;
    public CSprite sp_speedBuildSliver_bg;
    public CLabel lbl_tradeRole_name;
    public CButton btn_tradeRole;
    public CSprite sp_role_icon;
    public CLabel lbl_tradeNum;
    public CSprite sp_speedBuildSliver_icon;
    public CGameObject go_building_extend_effect;
    public CGameObject go_building_lvlup_effect;
    public CGameObject go_building_full_effect;
    public CButton btn_process_event;
    public CSprite process_bar_sprite;
    public CGameObject go_process_event_arrow_effect;


    public CProgressBar pb_build_event;
    public CLabel lbl_build_event_left_time;
    public CSprite spr_building_output_arrow;
    public CGameObject go_building_event_done_effect;
    public CGameObject go_building_event_begin_effect;
    
    /// <summary>
    /// Private and only filled by GetCom; InitDefault writes its localized text (language id 744)
    /// once at init.
    /// </summary>
    private CLabel lbl_d_speedSliver;

    /// <summary>
    /// Building being displayed. UpdateInfo, RefreshBuildingIcon and RefreshProduct read it without
    /// a null check, so it must be assigned before any of them is called.
    /// </summary>
    public BuildingVo buildingVo;

    /// <summary>
    /// Effect instances stay null until their Show method first needs them, and after that they are
    /// reused and only switched on or off.
    /// </summary>
    private GameObject sliverSpeedUpEffect;
    private GameObject fullProductEffect;
    private GameObject hammerEffect;
    private GameObject upgradingEffect;

    private GameObject buildingEventEffect;
    /// <summary>
    /// Assigned from outside this class; UpdateInfo only hides it, when the building has no build
    /// event and the reference is set.
    /// </summary>
    public GameObject buildingEventArrow;
    public GameObject buildingEventBeginEffect;
    public GameObject buildingEventDoneEffect;

    /// <summary>
    /// Anchor of the function-button grid. ShowTrade uses the right-hand position only when the
    /// trader panel is shown on an inn, and the centre position otherwise.
    /// </summary>
    private Vector2 function_buttons_center = new Vector2(0, 81.7f);
    private Vector2 function_buttons_right = new Vector2(95, 81.7f);

    /// <summary>
    /// Each lookup is cast with "as", so a control registered under the key with a different type
    /// ends up null here instead of throwing.
    /// </summary>
    protected override void GetCom()
    {
        btn_building = panel.GetCom("(Button)btn_building") as CButton;
        go_building_arrow_effect = panel.GetCom("(GameObject)go_building_arrow_effect");
        sp_tip = panel.GetCom("(Sprite)sp_tip") as CSprite;
        sp_can_build = panel.GetCom("(Sprite)sp_can_build") as CSprite;
        go_on_building_effect = panel.GetCom("(GameObject)go_on_building_effect");
        go_on_building_effect_farm = panel.GetCom("(GameObject)go_on_building_effect_farm");
        go_on_building_effect_other = panel.GetCom("(GameObject)go_on_building_effect_other");
        btn_extend_board = panel.GetCom("(Button)btn_extend_board") as CButton;
        grid_function_buttons = panel.GetCom("(Grid)grid_function_buttons") as CGrid;
        btn_product = panel.GetCom("(Button)btn_product") as CButton;
        lbl_product = panel.GetCom("(Label)lbl_product") as CLabel;
        btn_accelerate = panel.GetCom("(Button)btn_accelerate") as CButton;
        go_acclerate_arrow_effect = panel.GetCom("(GameObject)go_acclerate_arrow_effect");
        lbl_hammer_num = panel.GetCom("(Label)lbl_hammer_num") as CLabel;
        btn_fast_function = panel.GetCom("(Button)btn_fast_function") as CButton;
        go_fast_function_arrow_effect = panel.GetCom("(GameObject)go_fast_function_arrow_effect");
        go_building_info = panel.GetCom("(GameObject)go_building_info");
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_lvl = panel.GetCom("(Label)lbl_lvl") as CLabel;
        go_lvl_bg = panel.GetCom("(GameObject)go_lvl_bg");
        pb_time = panel.GetCom("(ProgressBar)pb_time") as CProgressBar;
        sp_assistant_icon = panel.GetCom("(Sprite)sp_assistant_icon") as CSprite;
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        btn_stop = panel.GetCom("(Button)btn_stop") as CButton;
        pb_stele_count = panel.GetCom("(ProgressBar)pb_stele_count") as CProgressBar;
        lbl_stele_count = panel.GetCom("(Label)lbl_stele_count") as CLabel;
        lbl_state = panel.GetCom("(Label)lbl_state") as CLabel;
        go_Trade = panel.GetCom("(GameObject)go_Trade");
        sp_speedBuildSliver_bg = panel.GetCom("(Sprite)sp_speedBuildSliver_bg") as CSprite;
        lbl_tradeRole_name = panel.GetCom("(Label)lbl_tradeRole_name") as CLabel;
        btn_tradeRole = panel.GetCom("(Button)btn_tradeRole") as CButton;
        sp_role_icon = panel.GetCom("(Sprite)sp_role_icon") as CSprite;
        lbl_tradeNum = panel.GetCom("(Label)lbl_tradeNum") as CLabel;
        sp_speedBuildSliver_icon = panel.GetCom("(Sprite)sp_speedBuildSliver_icon") as CSprite;
        go_building_extend_effect = panel.GetCom("(GameObject)go_building_extend_effect");
        go_building_lvlup_effect = panel.GetCom("(GameObject)go_building_lvlup_effect");
        go_building_full_effect = panel.GetCom("(GameObject)go_building_full_effect");
        btn_process_event = panel.GetCom("(Button)btn_process_event") as CButton;
        process_bar_sprite = panel.GetCom("(Sprite)process_bar_sprite") as CSprite;
        go_process_event_arrow_effect = panel.GetCom("(GameObject)go_process_event_arrow_effect");

        pb_build_event = panel.GetCom("(ProgressBar)pb_build_event") as CProgressBar;
        lbl_build_event_left_time = panel.GetCom("(Label)lbl_build_event_left_time") as CLabel;

        // This field is filled from the control registered as sp_direct, not from a key matching
        // the field name.
        spr_building_output_arrow = panel.GetCom("(Sprite)sp_direct") as CSprite;

        go_building_event_done_effect = panel.GetCom("(GameObject)go_building_event_done_effect");
        go_building_event_begin_effect = panel.GetCom("(GameObject)go_building_event_begin_effect");

        lbl_d_speedSliver = panel.GetCom("(Label)lbl_d_speedSliver") as CLabel;
    }

    /// <summary>
    /// InitDefault writes to lbl_d_speedSliver, so the controls must already be looked up by the
    /// time base.Init returns.
    /// </summary>
    public override void Init(CPanel panel)
    {
        base.Init(panel);
        InitDefault();
    }

    private void InitDefault()
    {
        lbl_d_speedSliver.Text = Language.GetTextByLanguageId(744);
    }
    /// <summary>
    /// Main redraw: it resets the optional widgets, configures the rest for buildingVo.state, then
    /// lets ChangeBuildingBtnIcon and RefreshProduct settle the building sprite and product bubble.
    /// Call it again whenever the building's data changes.
    /// </summary>
    public void UpdateInfo()
    {
        // Names longer than two characters get a vertical line spacing of -5; shorter names use 0.
        if (buildingVo.configVo.name.Length > 2)
        {
            lbl_name.uiLabel.spacingY = -5;
        }
        else
        {
            lbl_name.uiLabel.spacingY = 0;
        }
        lbl_name.Text = buildingVo.configVo.name;
        if (buildingVo.level > 0)
        {
            // "d2" pads to two digits, so level 7 shows "07" and level 12 shows "12"; level 0 or
            // below hides the badge entirely.
            lbl_lvl.Text = buildingVo.level.ToString("d2");
            go_lvl_bg.SetActive(true);
        }
        else
        {
            lbl_lvl.Text = string.Empty;
            go_lvl_bg.SetActive(false);
        }
        // Every optional widget is hidden first, so the state switch below only has to enable what
        // the current state needs.
        lbl_state.SetActive(false);
        sp_tip.SetActive(false);
        btn_fast_function.SetActive(false);//<--没有功能，临时屏蔽
        btn_accelerate.SetActive(false);
        btn_extend_board.SetActive(false);//拓展牌匾按钮关闭
        pb_stele_count.SetActive(false);

        // Computed once and reused for the event button, the arrow, both accelerate buttons and
        // the icon choice in ChangeBuildingBtnIcon.
        var containBuildEvent = BuildingData.Ins.IsBuildingContainBuildEvent(buildingVo.id);
        var codeEventVo = BuildingData.Ins.GetBuildEventConfig(buildingVo.messageVo);
        // When no event config is found, the event button keeps whatever sprite it had before.
        if(codeEventVo != null)
        {
            process_bar_sprite.SetSpriteName(codeEventVo.eventicon);
        }

        btn_process_event.SetActive(containBuildEvent);//显示建筑显示事件
        if(!containBuildEvent && buildingEventArrow != null)
        {
            buildingEventArrow.SetActive(false);
        }
        //设置锤子
        ItemVo itemVo = ItemData.Ins.GetItem(1030501);
        // The accelerate button's sprite depends on whether item 1030501 is held; the count label
        // is blanked when none is.
        if (itemVo != null && itemVo.messageVo != null && itemVo.messageVo.itemNum > 0)
        {
            btn_accelerate.SetSpriteName("icon_zc_0005_01");
            lbl_hammer_num.Text = itemVo.messageVo.itemNum.ToString();
        }
        else
        {
            btn_accelerate.SetSpriteName("icon_zc_0006_01");
            lbl_hammer_num.Text = string.Empty;
        }
        // A state not listed here leaves btn_building, go_building_info and go_on_building_effect
        // as they were.
        switch (buildingVo.state)
        {
            case EBuildingUIState.empty://空地
                lbl_state.Text = Language.GetTextByLanguageId(411);
                btn_building.SetActive(false);
                go_building_info.SetActive(false);
                go_on_building_effect.SetActive(false);

                ShowUpgradingEffect(false);
                break;
            case EBuildingUIState.tip://白色的问号
                lbl_state.Text = Language.GetTextByLanguageId(412);
                sp_tip.SetActive(true);
                btn_building.SetActive(true);
                btn_building.SetSpriteName(string.Empty);
                go_building_info.SetActive(true);
                go_on_building_effect.SetActive(false);

                ShowUpgradingEffect(false);
                break;

            case EBuildingUIState.canBuild:
                lbl_state.Text = Language.GetTextByLanguageId(413);
                btn_building.SetActive(true);

                // Farm types get a different "can build" sprite from every other type.
                if (buildingVo.type == EBuildingType.farm_01 || buildingVo.type == EBuildingType.farm_02 ||
                    buildingVo.type == EBuildingType.farm_03 || buildingVo.type == EBuildingType.farm_04)
                    btn_building.SetSpriteName("ui_zc_0005_00");
                else
                    btn_building.SetSpriteName("ui_zc_0002_01");
                go_building_info.SetActive(true);
                go_on_building_effect.SetActive(false);

                ShowUpgradingEffect(false);
                break;
            case EBuildingUIState.building:
                lbl_state.Text = Language.GetTextByLanguageId(414);
                // The "&& true" does not change the result, so the accelerate button appears only
                // when the building has no build event.
                btn_accelerate.SetActive(!containBuildEvent && true);//隐藏锤子按钮
                btn_building.SetActive(true);
                go_building_info.SetActive(true);
                go_on_building_effect.SetActive(true);

                ShowUpgradingEffect(true);
                break;
            case EBuildingUIState.buildComplete:
                lbl_state.Text = Language.GetTextByLanguageId(415);
                if (buildingVo.type == EBuildingType.pub)
                {
                    // The float cast avoids integer division. For example, extLevel 2 of 3 gives
                    // 0.667, which is above 0.66 and picks the top sprite, while 1 of 3 gives
                    // 0.333, which is above 0.33 and picks the middle one. A maxExtendLevel of 0
                    // gives Infinity (top sprite) or, for 0/0, NaN, which fails both tests and
                    // falls to the lowest sprite.
                    float rate = (float)buildingVo.extLevel / buildingVo.maxExtendLevel;
                    if (rate > 0.66f)
                        btn_extend_board.SetSpriteName("icon_zc_0004_01");
                    else if (rate > 0.33f)
                        btn_extend_board.SetSpriteName("icon_zc_0003_01");
                    else
                        btn_extend_board.SetSpriteName("icon_zc_0002_01");
                }
                if (buildingVo.type == EBuildingType.stele)
                {
                    // The "as" cast yields null for a config that is not a stele config, and the
                    // progress bar then stays hidden.
                    BuildingSteleConfigVo currentSubConfigSte = buildingVo.currentSubConfigVo as BuildingSteleConfigVo;
                    if (currentSubConfigSte != null && buildingVo.messageVo != null)
                    {
                        // Fraction of the stele's product against crit_number. For example, a
                        // product of 30 with crit_number 100 sets the bar to 0.3 and the label to
                        // the id-416 text followed by "30/100".
                        float stele_value = ((float)buildingVo.messageVo.product / currentSubConfigSte.crit_number);
                        pb_stele_count.SetValue(stele_value);
                        // Even in this state the bar stays hidden while the building has a build
                        // event. The check uses messageVo.buildingid here, not buildingVo.id.
                        pb_stele_count.SetActive(true && !BuildingData.Ins.IsBuildingContainBuildEvent(buildingVo.messageVo.buildingid));
                        lbl_stele_count.Text = Language.GetTextByLanguageId(416) + buildingVo.messageVo.product + "/" + currentSubConfigSte.crit_number;

                    }
                }

                btn_building.SetActive(true);
                go_building_info.SetActive(true);
                go_on_building_effect.SetActive(false);

                ShowUpgradingEffect(false);
                break;

            case EBuildingUIState.upgrading:
                lbl_state.Text = Language.GetTextByLanguageId(417);
                btn_accelerate.SetActive(!containBuildEvent && true); //不包含事件
                btn_building.SetActive(true);
                go_building_info.SetActive(true);
                go_on_building_effect.SetActive(true);

                ShowUpgradingEffect(true);
                break;
        }
        // This must run after the switch. It may overwrite the sprite chosen above, and
        // RefreshProduct may in turn overwrite that for farms and markets.
        ChangeBuildingBtnIcon(containBuildEvent);
        RefreshProduct();
    }
    /// <summary>
    /// Acts only in the building, buildComplete and upgrading states. If the building has an event
    /// with a non-empty event icon, that icon is used; otherwise the sprite comes from
    /// RefreshBuildingIcon. All other states keep the sprite UpdateInfo set.
    /// </summary>
    private void ChangeBuildingBtnIcon(bool isContainEvent)
    {

        switch (buildingVo.state)
        {
            case EBuildingUIState.empty:
                break;
            case EBuildingUIState.tip:
                break;
            case EBuildingUIState.canBuild:
                break;
            case EBuildingUIState.building:
                {
                    if (isContainEvent)
                    {
                        string strBtnIconSpName = BuildingData.Ins.GetBuildingIconInEvent(buildingVo);
                        if (string.IsNullOrEmpty(strBtnIconSpName))
                        {
                            RefreshBuildingIcon();
                        }
                        else
                        {
                            btn_building.SetSpriteName(strBtnIconSpName);
                        }
                    }
                    else
                    {
                        RefreshBuildingIcon();
                    }
                }
                break;
            case EBuildingUIState.buildComplete:
                {
                    if (isContainEvent)
                    {
                        string strBtnIconSpName = BuildingData.Ins.GetBuildingIconInEvent(buildingVo);
                        if (string.IsNullOrEmpty(strBtnIconSpName))
                        {
                            RefreshBuildingIcon();
                        }
                        else
                        {
                            btn_building.SetSpriteName(strBtnIconSpName);
                        }
                    }
                    else
                    {
                        RefreshBuildingIcon();
                    }
                }
                break;
            case EBuildingUIState.upgrading:
                {
                    if (isContainEvent)
                    {
                        string strBtnIconSpName = BuildingData.Ins.GetBuildingIconInEvent(buildingVo);
                        if (string.IsNullOrEmpty(strBtnIconSpName))
                        {
                            RefreshBuildingIcon();
                        }
                        else
                        {
                            btn_building.SetSpriteName(strBtnIconSpName);
                        }
                    }
                    else
                    {
                        RefreshBuildingIcon();
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Markets and farms show a three-step sprite based on GetProduct against
    /// messageVo.productUpperLimit; every other type shows configVo.icon. With a limit of 1000, a
    /// product of 1000 or more gives the full sprite, 50 to 999 the partial sprite, and 0 the empty
    /// sprite. From 1 to 49 none of the branches sets a sprite, so the previous one stays.
    /// messageVo is read without a null check once the product is positive.
    /// </summary>
    public void RefreshBuildingIcon()
    {
        var product = buildingVo.GetProduct();
        switch (buildingVo.type)
        {
            case EBuildingType.market_01:
            case EBuildingType.market_02:
            case EBuildingType.market_03:
            case EBuildingType.market_04:
                if (product > 0)
                {
                    if (product >= buildingVo.messageVo.productUpperLimit)
                        btn_building.SetSpriteName("ui_zc_0004_03");
                    else if (product >= buildingVo.messageVo.productUpperLimit * 0.05f)
                        btn_building.SetSpriteName("ui_zc_0004_02");
                }
                else
                {
                    btn_building.SetSpriteName("ui_zc_0004_01");
                }
                break;
            case EBuildingType.farm_01:
            case EBuildingType.farm_02:
            case EBuildingType.farm_03:
            case EBuildingType.farm_04:
                if (product > 0)
                {
                    if (product >= buildingVo.messageVo.productUpperLimit)
                        btn_building.SetSpriteName("ui_zc_0005_03");
                    else if (product >= buildingVo.messageVo.productUpperLimit * 0.05f)
                        btn_building.SetSpriteName("ui_zc_0005_02");
                }
                else
                {
                    btn_building.SetSpriteName("ui_zc_0005_01");
                }
                break;
            default:
                btn_building.SetSpriteName(buildingVo.configVo.icon);
                break;
        }
    }

    /// <summary>
    /// Fills the product bubble and, for farms and markets, may also set the building sprite. It
    /// takes the live product from GetProduct first, then the stored messageVo.product, and hides
    /// the bubble when both are zero or below.
    /// </summary>
    public void RefreshProduct()
    {
        // Becomes false only while the event refresh window is still counting down and this
        // building holds an event. In that case the building sprite is left alone so the event
        // icon set by ChangeBuildingBtnIcon stays visible.
        var isShowBuildingEvent = true;
        if(BuildingData.Ins.buildEventInfo != null)
        {
            var startRefreshEventTime = BuildingData.Ins.buildEventInfo.startRefreshEventTime;
            // The config value is multiplied by 60 and added as seconds, so it is read in minutes;
            // for example, 30 gives an 1800-second window after startRefreshEventTime.
            float timeInterval = Singleton<CurConfigManager>.Ins.GetCurConfigValue(8602) * 60;//刷新间隔
            int intervalRemeberDeltaTimeCountDown = WorldData.Ins.GetDeltaTime(startRefreshEventTime.AddSeconds((double)timeInterval));

            if(intervalRemeberDeltaTimeCountDown > 0)
            {
                if(BuildingData.Ins.IsBuildingContainBuildEvent(buildingVo.id))
                {
                    isShowBuildingEvent = false;
                }
            }
        }

        var product = buildingVo.GetProduct();
        // The full-product effect is switched off first and only switched back on below when a
        // farm or market reaches its limit.
        ShowFullProductEffect(false);
        if (product > 0)
        {
            lbl_product.Text = product.ToString();
            btn_product.SetActive(true);

            switch (buildingVo.type)
            {
                case EBuildingType.market_01:
                case EBuildingType.market_02:
                case EBuildingType.market_03:
                case EBuildingType.market_04:
                    // Same thresholds as RefreshBuildingIcon. Below 5% of the limit this path
                    // still sets the empty sprite, so every positive product ends with a defined
                    // building sprite here.
                    if (product >= buildingVo.messageVo.productUpperLimit)
                    {
                        ShowFullProductEffect(true);
                        btn_product.SetSpriteName("icon_dj_0002_02");
                        if (isShowBuildingEvent) btn_building.SetSpriteName("ui_zc_0004_03");

                    }
                    else if (product >= buildingVo.messageVo.productUpperLimit * 0.05f)
                    {
                        btn_product.SetSpriteName("icon_dj_0002_01");
                        if (isShowBuildingEvent) btn_building.SetSpriteName("ui_zc_0004_02");
                    }
                    else
                    {
                        btn_product.SetSpriteName("icon_dj_0002_01");
                        if (isShowBuildingEvent) btn_building.SetSpriteName("ui_zc_0004_01");
                    }
                    break;
                case EBuildingType.farm_01:
                case EBuildingType.farm_02:
                case EBuildingType.farm_03:
                case EBuildingType.farm_04:
                    if (product >= buildingVo.messageVo.productUpperLimit)
                    {
                        ShowFullProductEffect(true);
                        btn_product.SetSpriteName("icon_dj_0003_02");
                        if (isShowBuildingEvent) btn_building.SetSpriteName("ui_zc_0005_03");
                    }
                    else if (product >= buildingVo.messageVo.productUpperLimit * 0.05f)
                    {
                        btn_product.SetSpriteName("icon_dj_0003_01");
                        if(isShowBuildingEvent) btn_building.SetSpriteName("ui_zc_0005_02");
                    }
                    else
                    {
                        btn_product.SetSpriteName("icon_dj_0003_01");
                        if(isShowBuildingEvent) btn_building.SetSpriteName("ui_zc_0005_01");
                    }
                    break;
                // Army buildings only get a product sprite; their building sprite and effects are
                // not changed.
                case EBuildingType.army:
                    btn_product.SetSpriteName("icon_dj_0021_01");
                    break;
            }
        }
        else if (buildingVo.messageVo != null && buildingVo.messageVo.product > 0)
        {
            var productStore = buildingVo.messageVo.product;
            // The shown value is capped at the limit; for example, 1200 stored with a limit of
            // 1000 shows "1000" and the full sprite.
            if (productStore > buildingVo.messageVo.productUpperLimit)
            {
                productStore = buildingVo.messageVo.productUpperLimit;
            }
            lbl_product.Text = productStore.ToString();

            switch (buildingVo.type)
            {
                case EBuildingType.farm_01:
                case EBuildingType.farm_02:
                case EBuildingType.farm_03:
                case EBuildingType.farm_04:
                    if (productStore >= buildingVo.messageVo.productUpperLimit)
                    {
                        btn_product.SetSpriteName("icon_dj_0003_02");
                    }
                    else if (productStore >= buildingVo.messageVo.productUpperLimit * 0.05f)
                    {
                        btn_product.SetSpriteName("icon_dj_0003_01");
                    }
                    else
                    {
                        btn_product.SetSpriteName("icon_dj_0003_01");
                    }
                    break;
                case EBuildingType.market_01:
                case EBuildingType.market_02:
                case EBuildingType.market_03:
                case EBuildingType.market_04:
                    if (productStore >= buildingVo.messageVo.productUpperLimit)
                    {
                        btn_product.SetSpriteName("icon_dj_0002_02");
                    }
                    else if (productStore >= buildingVo.messageVo.productUpperLimit * 0.05f)
                    {
                        btn_product.SetSpriteName("icon_dj_0002_01");
                    }
                    else
                    {
                        btn_product.SetSpriteName("icon_dj_0002_01");
                    }
                    break;
                case EBuildingType.army:
                    btn_product.SetSpriteName("icon_dj_0021_01");
                    break;
            }
            btn_product.SetActive(true);
        }
        else
        {
            btn_product.SetActive(false);
        }
        // Called after the bubble's visibility changes so the grid lays out its remaining visible
        // buttons again.
        grid_function_buttons.Reposition();
    }

    /// <summary>
    /// Uses TradeData's current queue. The panel is hidden when there is no queue, or when the
    /// queue is empty and its end time has passed at or before the server time. An empty queue
    /// whose end time is still ahead stays visible.
    /// </summary>
    public void RefreshTradeRoleUI()
    {
        TradeQueueMessageVo tradeQueueMessageVo = TradeData.Ins.myTradeQueueMessageVo;
        if(tradeQueueMessageVo == null)
        {
            ShowTrade(false);
            return;
        }
        if (TradeData.Ins.myTradeQueueMessageVo.size <= 
            0 && TradeData.Ins.myTradeQueueMessageVo.endTime <=
            Game.Ins.serverTime)
        {
            ShowTrade(false);
        }
        else
        {
            ShowTrade(true);
            lbl_tradeRole_name.Text = tradeQueueMessageVo.curlevel + "." + tradeQueueMessageVo.curName;
            // The image id is appended after the fixed prefix, so an imageid of 3 gives
            // "pic_ty_0003_03"; an imageid of two or more digits simply makes the name longer.
            sp_role_icon.SetSpriteName("pic_ty_0003_0" + tradeQueueMessageVo.imageid);
            // When the trader is idle the silver icons are hidden and the queue count is
            // refreshed; while trading, the icons are shown and the count is left as it was.
            if (!tradeQueueMessageVo.isTrading)
            {
                sp_speedBuildSliver_bg.SetActive(false);
                sp_speedBuildSliver_icon.SetActive(false);
                RefreshTradeQueueUI();
            }
            else
            {
                sp_speedBuildSliver_bg.SetActive(true);
                sp_speedBuildSliver_icon.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 是否 显示商人人物UI
    /// </summary>
    public void ShowTrade(bool show)
    {
        // go_Trade only changes when messageVo exists, and it stays hidden while the building
        // holds a build event, even when show is true.
        if(buildingVo != null && buildingVo.messageVo != null)
        {
            go_Trade.SetActive(show && !BuildingData.Ins.IsBuildingContainBuildEvent(buildingVo.messageVo.buildingid));
        }

        if(show && buildingVo.type == EBuildingType.inn)
        {
            grid_function_buttons.Position = function_buttons_right;
        }
        else
        {
            grid_function_buttons.Position = function_buttons_center;
        }
    }

    /// <summary>
    /// 刷新交易队列
    /// </summary>
    public void RefreshTradeQueueUI()
    {
        // Looks up the inn config keyed by the building's level and writes "size/limit" in two
        // colours, with the limit raised by the technology bonus. For example, size 3, limit 5 and
        // a bonus of 2 give "3/7". Nothing changes if the config or the queue is missing.
        if(buildingVo != null && buildingVo.messageVo != null)
        {
            BuildingInnConfigVo vo = ConfigManager.Ins.Get<BuildingInnConfigVo>(buildingVo.level);
            if(vo != null)
            {
                TradeQueueMessageVo tradeQueueMessageVo = TradeData.Ins.myTradeQueueMessageVo;
                if(tradeQueueMessageVo != null)
                {
                    lbl_tradeNum.Text = Const.GetColorString(tradeQueueMessageVo.size.ToString(), "fdc500") + Const.GetColorString("/" + (vo.limit + BuildingTechnologyData.Ins.TradeLimitAdd), "bebeb7");

                }
            }
        }
    }

    /// <summary>
    /// 刷新银币加速提示
    /// </summary>
    public void RefreshSliverSpeedUp()
    {
        // Shows the silver speed-up effect on the product button only while a non-empty queue has
        // not yet reached its end time. Because this test uses < where RefreshTradeRoleUI uses <=,
        // the effect stays on at exactly endTime.
        TradeQueueMessageVo tradeQueueMessageVo = TradeData.Ins.myTradeQueueMessageVo;
        if (tradeQueueMessageVo == null || (tradeQueueMessageVo != null && tradeQueueMessageVo.size <= 0))
        {
            if (sliverSpeedUpEffect != null)
                sliverSpeedUpEffect.SetActive(false);
            return;
        }
        
        if(tradeQueueMessageVo.endTime < Game.Ins.serverTime)
        {
            if (sliverSpeedUpEffect != null)
                sliverSpeedUpEffect.SetActive(false);
            return;
        }

        // Created once and moved 30 units along x from the product button; later calls only
        // re-enable it.
        if (sliverSpeedUpEffect == null)
        {
            sliverSpeedUpEffect = Singleton<EffectManager>.Ins.AddUiEffect("yinbijiasuhuoqu", btn_product.tf, btn_product.GetWidget());

            if (sliverSpeedUpEffect != null)
            {
                sliverSpeedUpEffect.GetComponent<Transform>().localPosition = new Vector3(30, 0f, 0f);
            }
        }
        else
        {
            sliverSpeedUpEffect.SetActive(true);
        }

    }


    /// <summary>
    /// The effect kind is fixed when it is first created from the building type; only farms and
    /// markets create one, so for other types true has no visible result. Once created, it stays
    /// hidden while BuildingData reports an event effect for this building.
    /// </summary>
    private void ShowFullProductEffect(bool active)
    {
        if (active)
        {
            if (fullProductEffect == null && buildingVo != null)
            {
                switch (buildingVo.type)
                {
                    case EBuildingType.farm_01:
                    case EBuildingType.farm_02:
                    case EBuildingType.farm_03:
                    case EBuildingType.farm_04:
                        fullProductEffect = Singleton<EffectManager>.Ins.PlayUiEffect("liangshifengshou", go_building_full_effect.tf, btn_building.GetWidget());
                        break;
                    case EBuildingType.market_01:
                    case EBuildingType.market_02:
                    case EBuildingType.market_03:
                    case EBuildingType.market_04:
                        fullProductEffect = Singleton<EffectManager>.Ins.PlayUiEffect("shichangfengshou", go_building_full_effect.tf, btn_building.GetWidget());
                        break;
                }
            }

            if(fullProductEffect != null)
            {
                fullProductEffect.SetActive(true && !BuildingData.Ins.IsShowBuildingEventEffect(buildingVo));
            }
        }
        else
        {
            if (fullProductEffect != null)
            {
                fullProductEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same create-once pattern on the accelerate button; its only caller here is
    /// ShowUpgradingEffect.
    /// </summary>
    private void ShowHammerEffect(bool active)
    {
        if (active)
        {
            if (hammerEffect == null)
            {
                hammerEffect = Singleton<EffectManager>.Ins.PlayUiEffect("jiasuchui_tishi", btn_accelerate.tf, btn_accelerate.GetWidget());
            }

            if(hammerEffect != null)
            {
                hammerEffect.SetActive(true && !BuildingData.Ins.IsShowBuildingEventEffect(buildingVo));
            }
        }
        else
        {
            if (hammerEffect != null)
            {
                hammerEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Farms play their animation under go_on_building_effect_farm and every other type plays under
    /// go_on_building_effect_other. The hammer hint is always switched together with this effect.
    /// </summary>
    private void ShowUpgradingEffect(bool active)
    {
        if (active)
        {
            if (upgradingEffect == null && buildingVo != null)
            {
                if (buildingVo.type == EBuildingType.farm_01 || buildingVo.type == EBuildingType.farm_02 ||
                    buildingVo.type == EBuildingType.farm_03 || buildingVo.type == EBuildingType.farm_04 )
                {
                    upgradingEffect = Singleton<EffectManager>.Ins.PlayUiEffect("nongtiandonghua", go_on_building_effect_farm.tf, btn_building.GetWidget());
                }
                else
                {
                    upgradingEffect = Singleton<EffectManager>.Ins.PlayUiEffect("jianzhudonghua", go_on_building_effect_other.tf, btn_building.GetWidget());
                }
            }

            if(upgradingEffect != null)
            {
                upgradingEffect.SetActive(true && !BuildingData.Ins.IsShowBuildingEventEffect(buildingVo));
            }
        }
        else
        {
            if (upgradingEffect != null)
            {
                upgradingEffect.SetActive(false);
            }
        }

        ShowHammerEffect(active);
    }

    /// <summary>
    /// Screen positions of the fast-function and extend buttons, as AssistantMgr computes them from
    /// the buttons' transforms.
    /// </summary>
    public Vector2 BtnFastFunctionPos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_fast_function.tf); }
    }

    public Vector2 BtnExtendPos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_extend_board.tf); }
    }

}
