/*
 * Drives the main game menu panel: it loads the panel prefab, binds every button, label and sprite
 * by name, and sends clicks to the screens they open. After setup it subscribes to many data
 * singletons, and each change recomputes one button's red dot or visibility from current data.
 * Three buttons open a small popup group, and each group has one summary dot that is the OR of its
 * members' dots. Buttons are shown or hidden by role level, world level and whether the world view
 * or the local view is current. Update polls timers for expedition progress, build queue, city
 * events and flag tips.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Lifecycle as used here: LoadWin names the prefab, Init binds and wires the components, FirstOpen
/// resets state, subscribes to data events and seeds every indicator, Open refreshes the top
/// activity buttons, and Update polls on each call. Most fields below are filled only by GetCom, so
/// anything that touches them has to run after Init.
/// </summary>
public class MenuMediator : BaseMediator
{
    #region UIComponent

    #region UIComponent - 底部菜单

    //底部按钮背景
    private CSprite sp_bottom_bg;

    //切换按钮
    private CButton btn_switch;
    /// <summary>
    /// Arrow sprite that SwitchBtnClick rotates: 0 degrees when the menus are collapsed and 180
    /// degrees when they are expanded.
    /// </summary>
    private CSprite sp_switch;

    //底部菜单栏集合
    private CGameObject go_menu_bottom;
    /// <summary>
    /// Slid along x by SwitchBtnClick. CheckOpenLevel counts its active children to place
    /// sp_bottom_bg and then calls Reposition.
    /// </summary>
    private CGrid grid_menu_bottom;

    //助手按钮
    private CButton btn_assistant;
    /// <summary>
    /// Lit by UpdateAssistantRedPointShow whenever PrivilegeAssistantData holds at least one town
    /// reward.
    /// </summary>
    private CSprite sp_redpoint_btn_assistant;

    //助手提示
    private CSprite sp_tips;
    /// <summary>
    /// Bubble label. Its active state is the guard in UpdateBubble that stops a second display
    /// cycle from starting while one is already showing.
    /// </summary>
    private CLabel lbl_tips;

    #region UIComponent - 将领

    /// <summary>
    ///将领
    /// </summary>
    private CButton btn_general;
    private CLabel lbl_unlocklevel_general;
    /// <summary>
    /// Besides marking btn_general, this sprite's active state is read by RefreshMRedPoint to light
    /// the general group's summary dot.
    /// </summary>
    private CSprite sp_redpoint_btn_general;

    #endregion



    #region UIComponent - 酒馆

    /// <summary>
    /// 酒馆
    /// </summary>
    private CButton btn_tavern;
    private CLabel lbl_unlocklevel_tavern;
    private CSprite sp_redpoint_btn_tavern;

    #endregion

    #region UIComponent - 宝石

    /// <summary>
    /// 宝石
    /// </summary>
    private CButton btn_gem;
    /// <summary>
    /// Unlock-level label. CheckOpenLevel hides it once the role reaches the level, and SetPreBtn
    /// fills and shows it while the system is in preview.
    /// </summary>
    private CLabel lbl_unlocklevel_gem;
    private CSprite sp_redpoint_btn_gem;

    #endregion

    #region UIComponent - 装备

    /// <summary>
    /// 装备
    /// </summary>
    private CButton btn_equip;
    private CLabel lbl_unlocklevel_equip;
    private CSprite sp_redpoint_btn_equip;

    #endregion

    #region UIComponent - 谋略

    /// <summary>
    /// 谋略
    /// </summary>
    private CButton btn_strategics;
    private CLabel lbl_unlocklevel_strategics;
    private CSprite sp_redpoint_btn_strategics;

    #endregion

    #region UIComponent - 军旗

    /// <summary>
    /// 军旗
    /// </summary>
    private CButton btn_flag;
    private CLabel lbl_flag_tips;
    private CLabel lbl_unlocklevel_flag;
    /// <summary>
    /// Set by RefreshFlagRedPointShow and read back by RefreshMRedPoint for the flag group's
    /// summary dot.
    /// </summary>
    private CSprite sp_redpoint_flag;

    #endregion

    #region UIComponent - 背包

    /// <summary>
    /// 背包
    /// </summary>
    private CButton btn_backpack;
    /// <summary>
    /// Follows treasure-box items only. InitRefreshBagRedPointShow seeds it and
    /// RefreshBagRedPointShow updates it for each item event.
    /// </summary>
    private CSprite sp_bag_redPoint;

    #endregion

    #region UIComponent - 祭祀

    /// <summary>
    /// 祭祀
    /// </summary>
    private CButton btn_sacrifice;
    /// <summary>
    /// Lit when either of the two item ids checked in RefreshSacrificeRedPointShow has a count
    /// above zero.
    /// </summary>
    private CSprite sp_sacrifice_redPoint;

    #endregion

    #region UIComponent - 征战

    /// <summary>
    /// 征战
    /// </summary>
    private CButton btn_instance;
    /// <summary>
    /// Lit when the arena box can be opened or any instance type from 3 to 7 has tries left (see
    /// RefreshInstanceRedPointShow).
    /// </summary>
    private CSprite sp_instance_redPoint;

    #endregion

    #endregion

    #region UIComponent - 右侧菜单

    //右侧菜单栏集合
    private CGameObject go_menu_right;
    /// <summary>
    /// Slid along y by SwitchBtnClick. It is repositioned after every visibility change in IsWorld
    /// and CheckOpenLevel, so hidden buttons leave no gaps.
    /// </summary>
    private CGrid grid_menu_right;

    #region UIComponent - 警戒

    /// <summary>
    /// 警戒
    /// </summary>
    private CButton btn_guard;
    private CLabel lbl_unlocklevel_guard;
    private CSprite sp_redpoint_btn_guard;

    #endregion

    #region UIComponent - 采邑

    /// <summary>
    /// 采邑
    /// </summary>
    private CButton btn_fief;
    private CLabel lbl_unlocklevel_fief;
    /// <summary>
    /// Written through ShowFiefRedPoint, except that SetPreBtn hides it while the fief system is in
    /// preview.
    /// </summary>
    private CSprite sp_fief_redPoint;

    #endregion

    #region UIComponent - 排名

    /// <summary>
    /// 征讨排名
    /// </summary>
    private CButton btn_rank;

    #endregion

    #region UIComponent - 建造

    /// <summary>
    /// 建造
    /// </summary>
    private CButton btn_build;
    private CLabel lbl_unlocklevel_build;
    /// <summary>
    /// Rewritten on each Update call by RefreshBuildCount. SetPreBtnState hides it during preview.
    /// </summary>
    private CLabel lbl_build_count;
    private CSprite sp_redpoint_btn_build;

    #endregion

    #region UIComponent - 战事

    /// <summary>
    /// 战事
    /// </summary>
    private CButton btn_task;
    /// <summary>
    /// Parent for the effect that Init starts once against btn_task's widget.
    /// </summary>
    private CGameObject go_task_effect;

    #endregion

    #region UIComponent - 远征

    /// <summary>
    /// 远征
    /// </summary>
    private CButton btn_expedition;
    private CLabel lbl_unlocklevel_exp;
    /// <summary>
    /// Shows either a percentage or language text 596. RefreshExpProgressShow compares this text
    /// with 596 to decide the expedition red dot.
    /// </summary>
    private CLabel lbl_exp_progerss;
    private CSprite sp_double_iconBg;
    /// <summary>
    /// Shown by RefreshExpeditionState when the current expedition state is 2.
    /// </summary>
    private CGameObject go_double_effect;
    private CSprite sp_expedition_icon;
    private CSprite sp_expedition_redPoint;

    #endregion

    #region UIComponent - 建造界面

    /// <summary>
    ///建造
    /// </summary>
    private CButton btn_building;

    #endregion

    #region UIComponent - 世界界面

    /// <summary>
    /// 世界
    /// </summary>
    private CButton btn_world;

    #endregion

    #region UIComponent - 已为新手界面

    /// <summary>
    /// 已为新手
    /// </summary>
    private CButton btn_guide_instance;

    #endregion

    #region UIComponent - 国战

    /// <summary>
    /// 国战
    /// </summary>
    private CButton btn_country_war;
    /// <summary>
    /// Its widget is passed to the lazily created effect in ShowGZEff.
    /// </summary>
    private CSprite sp_countrywar_icon;
    /// <summary>
    /// Tip text under the country war button, built by RefreshBtnCountryWar and SetCountryWarTip
    /// from a level or start hour plus a language string.
    /// </summary>
    private CLabel lbl_countrywar_tip;

    #endregion

    #region UIComponent - 征服

    /// <summary>
    /// 征服
    /// </summary>
    private CButton btn_conquer;
    /// <summary>
    /// Read by RefreshMRedPoint together with the guard dot to light the country war group's
    /// summary dot.
    /// </summary>
    private CSprite sp_conquer_redPoint;

    #endregion

    #region UIComponent - 军旗提示
    /// <summary>
    /// Shown and hidden by the timer loop that StartFlagTipShow runs.
    /// </summary>
    private CSprite sp_flag_tips;
    private CGrid grid_flag_tip;
    /// <summary>
    /// Keyed by flag id 704 and 705 and built in InitFlagTip. RefreshFlagTip only updates ids found
    /// here, so it does nothing before InitFlagTip has run.
    /// </summary>
    private Dictionary<int, ComponentFlagTipItem> dicFlagTipItem = new Dictionary<int, ComponentFlagTipItem>();

    #endregion

    #region UIComponent - 成就

    /// <summary>
    /// 成就
    /// </summary>
    private CButton btn_achieve;
    private CSprite sp_achieve_redPoint;

    #endregion

    #endregion

    #region UIComponent - 右下多按钮
    /// <summary>
    /// Filled once in Init from language id 1088.
    /// </summary>
    private CLabel lbl_double;

    /// <summary>
    /// Opens the general popup group, whose members are general, gem, equip and grain print when
    /// those are open or in preview.
    /// </summary>
    private CButton btn_m_general;
    private CGrid grid_m_general;
    /// <summary>
    /// A ComponentHolderView is added on the first click and reused. RefreshHolder gets the member
    /// count each time.
    /// </summary>
    private CGameObject go_holder_general;
    /// <summary>
    /// Popup container that OnMultiButtonClick and OnMMaskClick tween.
    /// </summary>
    private CGameObject go_multi_general;
    /// <summary>
    /// OR of the general, gem and equip dots, computed by RefreshMRedPoint.
    /// </summary>
    private CSprite sp_redpoint_mgeneral;

    private CButton btn_m_flag;
    private CGrid grid_m_flag;
    private CGameObject go_holder_flag;
    private CGameObject go_multi_flag;
    /// <summary>
    /// OR of the flag and strategics dots.
    /// </summary>
    private CSprite sp_redpoint_mflag;

    /// <summary>
    /// Member of the country war popup. Its click goes through CommonBtnClick to
    /// CountryWarMediator, while btn_country_war is the button that opens the popup.
    /// </summary>
    private CButton btn_m_countrywar;
    private CGrid grid_m_countrywar;
    private CGameObject go_holder_countrywar;
    private CGameObject go_multi_countrywar;
    /// <summary>
    /// OR of the conquer and guard dots.
    /// </summary>
    private CSprite sp_redpoint_mcountrywar;

    /// <summary>
    /// Active only while a popup group is open. HideMMask uses this state to decide whether there
    /// is anything to close.
    /// </summary>
    private CGameObject go_multiButtons;
    /// <summary>
    /// Full-screen mask behind an open popup. Clicking it plays the close tween.
    /// </summary>
    private CButton btn_m_mask;
    #endregion


    #region UIComponent 文印系统
    private CButton btn_grainPrint;
    /// <summary>
    /// Driven by UpdateWheelDisc and UpdateGrainPrints from GrainPrintingData red-point categories
    /// 1 and 0.
    /// </summary>
    private CSprite sp_grainPrint_redPoint;
    #endregion

    #region UIComponent 内务
    /// <summary>
    /// Both the button and its effect object are recomputed on each Update call by
    /// CheckMainCityEventBtnOpen. Any SetActive made elsewhere lasts only until the next Update.
    /// </summary>
    private CButton btn_city_event;
    private CGameObject btn_city_event_effect;
    #endregion
        #endregion

        #region 变量和句柄
        //是否收起底部菜单栏
        bool isSwitch;
    //圣战和征讨系统是否开启
    bool isConquerOpen;
    //兵种是否克制提示开启
    bool isGuardOpen;
    //采邑是否开启
    bool isFiefOpen;
    //战事是否开启
    bool isTaskOpen;
    //征讨排名是否开启
    bool isRankOpen;
    //建造是否开启
    bool isBuildOpen;
    //远征是否开启
    bool isExpeditionOpen;
    //判断是否为世界界面
    bool isWorld;
    //远征刷新计时值记录
    private float lastTextStartTime;
    //警戒防御效果
    UnityEngine.GameObject eff_guozhantishi;
    //底部菜单栏多按钮
    private CGrid curMultiGrid;
    /// <summary>
    /// Button that opened the current popup. OnMMaskClick reads its position for the close tween,
    /// so the mask only works after a group click has set it.
    /// </summary>
    private CButton m_TargetBtn;
    /// <summary>
    /// Holder views are created on the first open of each group and reused afterwards.
    /// </summary>
    ComponentHolderView general_holderView;
    ComponentHolderView flag_holderView;
    ComponentHolderView countrywar_holderView;
    /// <summary>
    /// Popup container for the group currently open. The open tween and the close tween both move
    /// this object.
    /// </summary>
    CGameObject curMultiGameObject;
    /// <summary>
    /// Rebuilt on every group click. If it holds more than one button the popup opens; if not, the
    /// base screen opens directly.
    /// </summary>
    private List<CButton> curMultiOpenList = new List<CButton>();
    /// <summary>
    /// With this offset the popup slides on x from objPos + 100 to objPos - 100 over 0.1 s.
    /// </summary>
    private Vector2 m_MoveH = new Vector2(-100f, 0f);
    /// <summary>
    /// With this offset the popup slides on y from objPos - 120 to objPos + 120 over 0.1 s.
    /// </summary>
    private Vector2 m_MoveV = new Vector2(0f, 120f);
    /// <summary>
    /// Placeholder until the first group click replaces it with m_MoveH or m_MoveV.
    /// </summary>
    private Vector2 m_Move = Vector2.one;
    #endregion
    /// <summary>
    /// Top half of the menu. It is initialized in Init before GetCom, and FirstOpen and Open hand
    /// work to it. IsWorld, SetPreBtnState, PlayEffectOnMoveEnd and ControlEdgeMove also reach its
    /// buttons directly.
    /// </summary>
    [HideInInspector]
    public MenuUpMediatorView menuUpMediatorView = new MenuUpMediatorView();

    List<string> nameList = new List<string>();
    public override void LoadWin()
    {
        // Prefab path that the base class loads before Init binds components from it.
        LoadWinPrefab("panel/slg/panel_menu");
    }

    /// <summary>
    /// Each lookup uses a "(Type)name" key that must match a component in the prefab. The C#
    /// as-cast gives null when the found component has a different type, and that null shows up
    /// later as a NullReferenceException in the first method that uses the field.
    /// </summary>
    protected override void GetCom()
    {
        //bottom
        sp_bottom_bg = panel.GetCom("(Sprite)sp_bottom_bg") as CSprite;
        btn_switch = panel.GetCom("(Button)btn_switch") as CButton;
        sp_switch = panel.GetCom("(Sprite)sp_switch") as CSprite;
        go_menu_bottom = panel.GetCom("(GameObject)go_menu_bottom");
        grid_menu_bottom = panel.GetCom("(Grid)grid_menu_bottom") as CGrid;
        btn_assistant = panel.GetCom("(Button)btn_assistant") as CButton;
        sp_redpoint_btn_assistant = panel.GetCom("(Sprite)sp_redpoint_btn_assistant") as CSprite;
        sp_tips = panel.GetCom("(Sprite)sp_tips") as CSprite;
        lbl_tips = panel.GetCom("(Label)lbl_tips") as CLabel;

        //将领
        btn_general = panel.GetCom("(Button)btn_general") as CButton;
        lbl_unlocklevel_general = panel.GetCom("(Label)lbl_unlocklevel_general") as CLabel;
        sp_redpoint_btn_general = panel.GetCom("(Sprite)sp_redpoint_btn_general") as CSprite;

        //酒馆
        btn_tavern = panel.GetCom("(Button)btn_tavern") as CButton;
        lbl_unlocklevel_tavern = panel.GetCom("(Label)lbl_unlocklevel_tavern") as CLabel;
        sp_redpoint_btn_tavern = panel.GetCom("(Sprite)sp_redpoint_btn_tavern") as CSprite;

        //宝石
        btn_gem = panel.GetCom("(Button)btn_gem") as CButton;
        lbl_unlocklevel_gem = panel.GetCom("(Label)lbl_unlocklevel_gem") as CLabel;
        sp_redpoint_btn_gem = panel.GetCom("(Sprite)sp_redpoint_btn_gem") as CSprite;

        //装备
        btn_equip = panel.GetCom("(Button)btn_equip") as CButton;
        lbl_unlocklevel_equip = panel.GetCom("(Label)lbl_unlocklevel_equip") as CLabel;
        sp_redpoint_btn_equip = panel.GetCom("(Sprite)sp_redpoint_btn_equip") as CSprite;

        //谋略
        btn_strategics = panel.GetCom("(Button)btn_strategics") as CButton;
        lbl_unlocklevel_strategics = panel.GetCom("(Label)lbl_unlocklevel_strategics") as CLabel;
        sp_redpoint_btn_strategics = panel.GetCom("(Sprite)sp_redpoint_btn_strategics") as CSprite;

        //军旗
        btn_flag = panel.GetCom("(Button)btn_flag") as CButton;
        lbl_unlocklevel_flag = panel.GetCom("(Label)lbl_unlocklevel_flag") as CLabel;
        sp_redpoint_flag = panel.GetCom("(Sprite)sp_redpoint_flag") as CSprite;

        //背包
        btn_backpack = panel.GetCom("(Button)btn_backpack") as CButton;
        sp_bag_redPoint = panel.GetCom("(Sprite)sp_bag_redPoint") as CSprite;

        //祭祀
        btn_sacrifice = panel.GetCom("(Button)btn_sacrifice") as CButton;
        sp_sacrifice_redPoint = panel.GetCom("(Sprite)sp_sacrifice_redPoint") as CSprite;

        //征战
        btn_instance = panel.GetCom("(Button)btn_instance") as CButton;
        sp_instance_redPoint = panel.GetCom("(Sprite)sp_instance_redPoint") as CSprite;

        //right
        go_menu_right = panel.GetCom("(GameObject)go_menu_right");
        grid_menu_right = panel.GetCom("(Grid)grid_menu_right") as CGrid;

        //警戒
        btn_guard = panel.GetCom("(Button)btn_guard") as CButton;
        lbl_unlocklevel_guard = panel.GetCom("(Label)lbl_unlocklevel_guard") as CLabel;
        sp_redpoint_btn_guard = panel.GetCom("(Sprite)sp_redpoint_btn_guard") as CSprite;

        //采邑界面
        btn_fief = panel.GetCom("(Button)btn_fief") as CButton;
        lbl_unlocklevel_fief = panel.GetCom("(Label)lbl_unlocklevel_fief") as CLabel;
        sp_fief_redPoint = panel.GetCom("(Sprite)sp_fief_redPoint") as CSprite;

        //征讨排名
        btn_rank = panel.GetCom("(Button)btn_rank") as CButton;

        //建造界面
        btn_build = panel.GetCom("(Button)btn_build") as CButton;
        lbl_unlocklevel_build = panel.GetCom("(Label)lbl_unlocklevel_build") as CLabel;
        lbl_build_count = panel.GetCom("(Label)lbl_build_count") as CLabel;
        sp_redpoint_btn_build = panel.GetCom("(Sprite)sp_redpoint_btn_build") as CSprite;

        //战事页面
        btn_task = panel.GetCom("(Button)btn_task") as CButton;
        go_task_effect = panel.GetCom("(GameObject)go_task_effect");

        //远征
        btn_expedition = panel.GetCom("(Button)btn_expedition") as CButton;
        lbl_unlocklevel_exp = panel.GetCom("(Label)lbl_unlocklevel_exp") as CLabel;
        lbl_exp_progerss = panel.GetCom("(Label)lbl_exp_progerss") as CLabel;
        sp_double_iconBg = panel.GetCom("(Sprite)sp_double_iconBg") as CSprite;
        go_double_effect = panel.GetCom("(GameObject)go_double_effect");
        sp_expedition_icon = panel.GetCom("(Sprite)sp_expedition_icon") as CSprite;
        sp_expedition_redPoint = panel.GetCom("(Sprite)sp_expedition_redPoint") as CSprite;

        //建造界面
        btn_building = panel.GetCom("(Button)btn_building") as CButton;

        //世界界面
        btn_world = panel.GetCom("(Button)btn_world") as CButton;

        //已为新手界面
        btn_guide_instance = panel.GetCom("(Button)btn_guide_instance") as CButton;
       
        //国战
        btn_country_war = panel.GetCom("(Button)btn_country_war") as CButton;
        sp_countrywar_icon = panel.GetCom("(Sprite)sp_countrywar_icon") as CSprite;
        lbl_countrywar_tip = panel.GetCom("(Label)lbl_countrywar_tip") as CLabel;

        //圣战
        btn_conquer = panel.GetCom("(Button)btn_conquer") as CButton;
        sp_conquer_redPoint = panel.GetCom("(Sprite)sp_conquer_redPoint") as CSprite;

        //军旗提示
        sp_flag_tips = panel.GetCom("(Sprite)sp_flag_tips") as CSprite;
        grid_flag_tip = panel.GetCom("(Grid)grid_flag_tip") as CGrid;

        //成就
        btn_achieve = panel.GetCom("(Button)btn_achieve") as CButton;
        sp_achieve_redPoint = panel.GetCom("(Sprite)sp_achieve_redPoint") as CSprite;

        //right mutil
        lbl_double = panel.GetCom("(Label)lbl_double") as CLabel;
        btn_m_general = panel.GetCom("(Button)btn_m_general") as CButton;
        grid_m_general = panel.GetCom("(Grid)grid_m_general") as CGrid;
        go_holder_general = panel.GetCom("(GameObject)go_holder_general");
        go_multi_general = panel.GetCom("(GameObject)go_multi_general");
        sp_redpoint_mgeneral = panel.GetCom("(Sprite)sp_redpoint_mgeneral") as CSprite;
        btn_m_flag = panel.GetCom("(Button)btn_m_flag") as CButton;
        grid_m_flag = panel.GetCom("(Grid)grid_m_flag") as CGrid;
        go_holder_flag = panel.GetCom("(GameObject)go_holder_flag");
        go_multi_flag = panel.GetCom("(GameObject)go_multi_flag");
        sp_redpoint_mflag = panel.GetCom("(Sprite)sp_redpoint_mflag") as CSprite;
        btn_m_countrywar = panel.GetCom("(Button)btn_m_countrywar") as CButton;
        grid_m_countrywar = panel.GetCom("(Grid)grid_m_countrywar") as CGrid;
        go_holder_countrywar = panel.GetCom("(GameObject)go_holder_countrywar");
        go_multi_countrywar = panel.GetCom("(GameObject)go_multi_countrywar");
        sp_redpoint_mcountrywar = panel.GetCom("(Sprite)sp_redpoint_mcountrywar") as CSprite;
        go_multiButtons = panel.GetCom("(GameObject)go_multiButtons");
        btn_m_mask = panel.GetCom("(Button)btn_m_mask") as CButton;

        //文印
        btn_grainPrint = panel.GetCom("(Button)btn_grainPrint") as CButton;
        sp_grainPrint_redPoint = panel.GetCom("(Sprite)sp_grainPrint_redPoint") as CSprite;

        btn_city_event = panel.GetCom("(Button)btn_city_event") as CButton;
        btn_city_event_effect = panel.GetCom("(GameObject)btn_city_event_effect");
    }

    protected override void Init()
    {
        // The top view is bound to the same panel before this class binds its own fields.
        menuUpMediatorView.Init(panel);

        // Every wiring step below reads the fields filled here, so this must come first.
        GetCom();

        //菜单栏放到最前面
        SetFix(14);

        SetMaskActive(false);

        //战事提示：光效
        Singleton<EffectManager>.Ins.PlayUiEffect("chengzhantishi", go_task_effect.tf, btn_task.GetWidget(), 0f, true);

        //内务提示：光效
        Singleton<EffectManager>.Ins.PlayUiEffect("neiwu_ui", btn_city_event_effect.tf, btn_city_event.GetWidget(), 0f, true);
        
        #region bottom
        //切换按钮
        btn_switch.SetClickDelegate(SwitchBtnClick);
        //助手界面
        btn_assistant.SetClickDelegate(CommonBtnClick);
        btn_assistant.SetClickSound("ui_dianji2");
        //将领
        btn_general.SetClickDelegate(CommonBtnClick);
        btn_general.SetClickSound("ui_dianji2");
        //酒馆
        btn_tavern.SetClickDelegate(CommonBtnClick);
        btn_tavern.SetClickSound("ui_dianji2");
        //宝石
        btn_gem.SetClickDelegate(CommonBtnClick);
        btn_gem.SetClickSound("ui_dianji2");
        //装备
        btn_equip.SetClickDelegate(CommonBtnClick);
        btn_equip.SetClickSound("ui_dianji2");
        //谋略
        btn_strategics.SetClickDelegate(CommonBtnClick);
        btn_strategics.SetClickSound("ui_dianji2");
        //军旗
        btn_flag.SetClickDelegate(CommonBtnClick);
        btn_flag.SetClickSound("ui_dianji2");
        //背包
        btn_backpack.SetClickDelegate(CommonBtnClick);
        btn_backpack.SetClickSound("ui_dianji2");
        //祭祀
        btn_sacrifice.SetClickDelegate(CommonBtnClick);
        btn_sacrifice.SetClickSound("ui_dianji2");
        //征战
        btn_instance.SetClickDelegate(CommonBtnClick);
        btn_instance.SetClickSound("ui_dianji2");

        //multi
        btn_m_general.SetClickDelegate(OnMultiButtonClick);
        btn_m_general.SetClickSound("ui_dianji2");
        btn_m_flag.SetClickDelegate(OnMultiButtonClick);
        btn_m_flag.SetClickSound("ui_dianji2");
        btn_m_countrywar.SetClickDelegate(CommonBtnClick);
        btn_m_countrywar.SetClickSound("ui_dianji2");
        // Handler that plays the close tween and hides go_multiButtons 0.2 s later.
        btn_m_mask.SetClickDelegate(OnMMaskClick);
        //the group opens on a group button's click (OnMultiButtonClick): hidden until then, as in the prefab
        go_multiButtons.SetActive(false);
        #endregion

        #region right
        //警戒
        btn_guard.SetClickDelegate(CommonBtnClick);
        btn_guard.SetClickSound("ui_dianji2");
        //采邑界面
        btn_fief.SetClickDelegate(CommonBtnClick);
        btn_fief.SetClickSound("ui_dianji2");
        //战事页面
        btn_task.SetClickDelegate(CommonBtnClick);
        btn_task.SetClickSound("ui_dianji2");
        //征讨排名
        btn_rank.SetClickDelegate(CommonBtnClick);
        btn_rank.SetClickSound("ui_dianji2");
        //建造界面
        btn_build.SetClickDelegate(CommonBtnClick);
        btn_build.SetClickSound("ui_dianji2");
        //远征
        btn_expedition.SetClickDelegate(CommonBtnClick);
        btn_expedition.SetClickSound("ui_dianji2");
        //建造
        btn_building.SetClickDelegate(CommonBtnClick);
        btn_building.SetClickSound("ui_dianji2");
        //世界
        btn_world.SetClickDelegate(CommonBtnClick);
        btn_world.SetClickSound("ui_dianji2");
        //已经为新手
        btn_guide_instance.SetClickDelegate(CommonBtnClick);
        btn_guide_instance.SetClickSound("ui_dianji2");
        //国战
        btn_country_war.SetClickDelegate(OnMultiButtonClick);
        btn_country_war.SetClickSound("ui_dianji2");
        //圣战
        btn_conquer.SetClickDelegate(CommonBtnClick);
        btn_conquer.SetClickSound("ui_dianji2");
        //成就
        btn_achieve.SetClickDelegate(CommonBtnClick);
        btn_achieve.SetClickSound("ui_dianji2");
        #endregion

        #region 文印
        btn_grainPrint.SetClickDelegate(CommonBtnClick);
        btn_grainPrint.SetClickSound("ui_dianji2");
        #endregion

        #region 内务
        btn_city_event.SetClickDelegate(CommonBtnClick);
        btn_city_event.SetClickSound("ui_dianji2");
        #endregion
        lbl_double.Text = Language.GetTextByLanguageId(1088);
    }

    protected override void FirstOpen()
    {
        // Per-session state is reset before anything reads it. isWorld starts true, so right-side
        // buttons use world-view rules until IsWorld is called with false.
        isSwitch = false;
        isConquerOpen = false;
        isGuardOpen = false;
        isFiefOpen = false;
        isTaskOpen = false;
        isRankOpen = false;
        isBuildOpen = false;
        isExpeditionOpen = false;
        isWorld = true;
        lastTextStartTime = 0f;

        // Starting hidden lets UpdateBubble's active-state check allow the first bubble cycle to
        // begin.
        lbl_tips.SetActive(false);

        /////////////////////配置数据处理完毕，开启监听//////////////////////////

        RoleData.Ins.OnWorldLevelChange += CheckOpenLevel;

        //监听角色刷新
        RoleData.Ins.updateRoleDelegate += UpdateRole;

        //监听角色等级
        RoleData.Ins.updateRoleLevelDelegate += UpdateRoleLevel;

        //监听道具获取
        ItemData.Ins.onGetItemDelegate += AssistantMgr.Ins.UpdateItem;

        //监听道具刷新
        ItemData.Ins.updateItemDelegate += UpdateItem;

        //监听宝石刷新
        GemData.Ins.updateGemDelegate += UpdateGem;

        //监听队伍改变
        GeneralData.Ins.updateTeamDelegate += UpdateTeam;

        //监听将领列表刷新
        GeneralData.Ins.updateGeneralListDelegate += UpdateGeneralList;

        //监听将领增加
        GeneralData.Ins.addGeneralDelegate += AddGeneral;

        //监听将领删除
        GeneralData.Ins.deleteGeneralDelegate += DeleteGeneral;

        //监听将领刷新
        GeneralData.Ins.updateGeneralDelegate += UpdateGeneral;

        //监听将领寻访信息刷新
        RecruitData.Ins.updateRecruitGeneralInfoDelegate += UpdateRecruitGeneralInfo;

        //监听名声更新
        RecruitData.Ins.updateRecruitRenownDelegate += UpdateRecruitRenown;

        //监听图鉴宝箱领取状态刷新
        HandbookData.Ins.updateHandbookAwardDelegate += UpdateHandbookAward;

        //监听谋略刷新
        StrategicsData.Ins.updateStrategicsDelegate += UpdateStrategics;

        //监听警戒信息刷新
        GuardData.Ins.updateGuardDelegate += UpdateGuard;

        //监听装备刷新
        EquipData.Ins.updateEquipDelegate += UpdateEquip;

        //远征事件
        ExpeditionData.Ins.updateExpedInfoDelegate += RefreshExpeditionState;
        // Two handlers on one delegate run in subscription order: state colors first, then the
        // progress text with isPush true.
        ExpeditionData.Ins.updateExpedInfoDelegate += SetExpedProgress;

        //采邑建造
        FiefBuildingData.Ins.UpdateFiefBuildingDelegate += RefreshFiefRedPointShow;

        //采邑薪俸
        FiefSalaryData.Ins.updateRedPointDelegate += ShowFiefRedPoint;

        //征战
        ArenaData.Ins.UpdateRedPointDelegate += RefreshInstanceRedPointShow;

        InstanceData.Ins.UpdateInstanceTypeDelegate += UpdateInstanceLeftNum;

        //军旗
        ItemData.Ins.updateItemDelegate += RefreshFlagRedPointShow;
        RoleData.Ins.updateRoleResourceDelegate += RefreshFlagRedPointShow;
        FlagData.Ins.UpdateTabRedPointDelegate += RefreshFlagRedPointShow;
        FlagData.Ins.updateFlagDelegate += RefreshFlagRedPointShow;

        //征服
        ConquerData.Ins.RefreshRedPoint += RefreshConquerRedPoint;

        //成就
        AchieveData.Ins.RefreshRedPoint += RefreshAchieveRedPoint;

        //特权助手
        PrivilegeAssistantData.Ins.AddAtkTownRewardDelegate += UpdateAssistantRedPointShow;
        PrivilegeAssistantData.Ins.DeleteAtkTownRewardDelegate += UpdateAssistantRedPointShow;
        //顶部动态气泡提示
        AssistantBubbleData.Ins.UpdateBubbleDelegate += UpdateBubble;

        //文印转盘
        GrainPrintingData.Ins.updateWheelDiscDelegate += UpdateWheelDisc;
        //文印印章获取
        GrainPrintingData.Ins.UpdateGrainPrintingsDelegate += UpdateGrainPrints;

        /////////////////////默认初始化//////////////////////////

        //监视执行的方法
        CheckOpenLevel();

        // The parameterless overload passes isPush true, so a progress that already equals
        // maxProgress is not converted into a claimable count here.
        SetExpedProgress();

        RefreshRedPointGeneral();
        RefreshRedPointTavern();
        RefreshRedPointGem();
        RefreshRedPointEquip();
        RefreshRedPointStrategics();
        RefreshRedPointGuard();

        //祭祀
        RefreshSacrificeRedPointShow(1030402);
        InitRefreshBagRedPointShow();

        //采邑
        RefreshFiefRedPointShow();

        //征战
        RefreshInstanceRedPointShow();

        //圣战
        RefreshConquerRedPoint();

        //军旗
        RefreshFlagRedPointShow(0);

        //成就
        RefreshAchieveRedPoint();

        //特权助手 顶部功能
        menuUpMediatorView.FirstOpen();
        //远征
        RefreshExpeditionState();

        RefreshBtnCountryWar();

        //系统红点
        UpdateAssistantRedPointShow(0);
        //三国战计时器
        ThreeKindomsWarData.Ins.SetTigerDataTime(1080101);

        //军旗tip
        InitFlagTip();
    }

    public override void Open()
    {
        base.Open();
        //顶部活动按钮: FirstOpen时菜单尚未打开(isNoOpen), 其中的刷新被跳过
        menuUpMediatorView.RefreshActivityBtn();
    }

    public override void Update(float deltaTime)
    {
        // Per-call polling: expedition tick, build queue text, war timer, flag progress and tip,
        // then the city event button. Each step does its own guards, so the order does not change
        // results.
        RefreshExpedProgress();

        RefreshBuildCount();

        //三国战
        ThreeKindomsWarData.Ins.UpdateTigerTime();

        FlagData.Ins.UpdateInlineProgressData();
        RefreshFlagTip();

        //内务
        CheckMainCityEventBtnOpen();
    }

    private void CheckMainCityEventBtnOpen()
    {
        // With no current role there is nothing to compare against, and the city event button
        // keeps whatever state it had.
        RoleMessageVo role = RoleData.Ins.GetCurRole();

        if (role == null)
        {
            return;
        }

        int roleLevel = role.level;
        // Config 8602 is read in minutes and converted to seconds. For example, a value of 30
        // gives 1800 s after startRefreshEventTime.
        float refreshTime = Singleton<CurConfigManager>.Ins.GetCurConfigValue(8602) * 60f;
        int left = WorldData.Ins.GetDeltaTime(BuildingData.Ins.buildEventInfo.startRefreshEventTime.AddSeconds(refreshTime));
        // The button is shown only while that window has time left, the role meets the open level
        // and the finished-event count is below its maximum. The effect on the next line uses the
        // same condition so the two always match.
        btn_city_event.SetActive(left > 0 && roleLevel >= Singleton<CurConfigManager>.Ins.MainCityEventOpenPlayerLevel && !BuildingData.Ins.IsReachMaxFinishEventCount());
        btn_city_event_effect.SetActive(left > 0 && roleLevel >= Singleton<CurConfigManager>.Ins.MainCityEventOpenPlayerLevel && !BuildingData.Ins.IsReachMaxFinishEventCount());
    }

    #region Click

    /// <summary>
    /// 通用按钮点击方法
    /// </summary>
    /// <param name="source"></param>
    void CommonBtnClick(CButton source)
    {
        // Branches are matched by reference against the bound fields. A source that matches none
        // still reaches HideMMask at the end.
        if (source == btn_assistant)
        {
            MediatorManager.Ins.GetBaseMediator<AssistantMediator>().Open();
        }
        else if (source == btn_general)
        {
            MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Open();
            // The second argument to CheckAssistantStep is a delay in seconds. It is zero in most
            // branches, and the fief branch uses 0.05.
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.SpreadGeneral, 0f);
        }
        else if (source == btn_tavern)
        {
            // Looks up building 9 from BuildingData, and the tavern screen depends on it.
            BuildingVo m_BuildingVo = BuildingData.Ins.GetBuilding(9);

            // While that building has a build event the click only shows tip 1602 and returns,
            // which also skips HideMMask at the end of this method.
            if (m_BuildingVo != null && m_BuildingVo.messageVo != null && m_BuildingVo.configVo != null && BuildingData.Ins.IsBuildingContainBuildEvent(m_BuildingVo.messageVo.buildingid))
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(1602));
                return;
            }
            else if (m_BuildingVo != null && m_BuildingVo.level > 0)
            {
                MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Tavern, 0f);
            }
            else
            {
                ErrorCodeConfigVo errorConfigVo = ConfigManager.Ins.Get<ErrorCodeConfigVo>(30423);
                if (errorConfigVo != null)
                {
                    MediatorManager.Ins.OpenTipsMediator(errorConfigVo.client);
                }
            }
        }
        else if (source == btn_gem)
        {
            MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Gem, 0f);
        }
        else if (source == btn_equip)
        {
            MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Equip, 0f);
        }
        else if (source == btn_strategics)
        {
            MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Strategies, 0f);
        }
        else if (source == btn_flag)
        {
            MediatorManager.Ins.GetBaseMediator<FlagMediator>().Open();
        }
        else if (source == btn_backpack)
        {
            // The bag is opened through RefreshUIByTagType with the prop tab rather than through
            // Open.
            MediatorManager.Ins.GetBaseMediator<BagMediator>().RefreshUIByTagType(BagItemType.PropType);
        }
        else if (source == btn_sacrifice)
        {
            MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().Open();

            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Levy, 0f);
        }
        else if (source == btn_instance)
        {
            MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Instances, 0f);
        }
        else if (source == btn_guard)
        {
            MediatorManager.Ins.GetBaseMediator<GuardMediator>().Open();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Guard, 0f);
        }
        else if (source == btn_fief)
        {
            ClickFiefEvent();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Fief, 0.05f);//延時0.05秒
        }
        else if (source == btn_task)
        {
            // The task screen opens on whatever state AtkState.atkState currently holds.
            MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().OpenUIByState(AtkState.atkState);
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.CityWar, 0f);
        }
        else if (source == btn_rank)
        {
            // rankActivityId is cleared first, so the rank screen opens on the player's own
            // ranking and not on an activity ranking.
            RankData.Ins.rankActivityId = 0;
            MediatorManager.Ins.GetBaseMediator<RankMediator>().SetCurEFunctionType(RankTagType.MyRankType);
        }
        else if (source == btn_build)
        {
            MediatorManager.Ins.GetBaseMediator<BuildingBuildMediator>().Open();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.OpenBuildingList, 0f);
        }
        else if (source == btn_expedition)
        {
            ExpedInfoMessageVo m_ExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
            // Expedition states 2 and 4 open the accept screen; every other state opens the main
            // expedition screen. This reads curExpedInfoMessageVo directly.
            if (m_ExpedInfoMessageVo.state == 2 || m_ExpedInfoMessageVo.state == 4)
            {
                MediatorManager.Ins.GetBaseMediator<ExpeditionAcceptMediator>().Open();
            }
            else
            {
                MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Open();
            }
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Expedition, 0f);
        }
        else if (source == btn_building)
        {
            MediatorManager.Ins.OpenBuilding();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Build, 0f);
        }
        else if (source == btn_world)
        {
            MediatorManager.Ins.OpenWorld();
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Word, 0f);
        }
        else if (source == btn_guide_instance)
        {
            MediatorManager.Ins.GetBaseMediator<GuideInstanceMediator>().Open();
        }
        else if (source == btn_m_countrywar)
        {
            MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().Open();
        }
        else if (source == btn_conquer)
        {
            MediatorManager.Ins.GetBaseMediator<ConquerMediator>().Open();
        }
        else if (source == btn_achieve)
        {
            MediatorManager.Ins.GetBaseMediator<AchieveMediator>().Open();
        }
        else if (source == btn_grainPrint)
        {
            MediatorManager.Ins.GetBaseMediator<GrainPrintingMediator>().Open();
        }
        else if (source == btn_city_event)
        {
            MediatorManager.Ins.GetBaseMediator<MainCityBuildEventMediator>().Open();
        }
        // Opening any screen from a popup member collapses the popup. HideMMask does nothing when
        // no popup is open.
        HideMMask();
    }

    /// <summary>
    /// 点击采邑的事件
    /// </summary>
    void ClickFiefEvent()
    {
        // With no current role the click does nothing.
        RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
        if (roleVo != null)
        {
            if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen)
            {
                // -1 means the role has no manor city. In that case the fief screen opens at once
                // without moving the map.
                if (roleVo.manorCityId != -1)
                {
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(roleVo.manorCityId, DirectArrowState.None);
                    // The map is centered on the manor city first, and the fief screen opens from
                    // a timer 0.5 s later.
                    TimerMgr.Ins.AddTimer(_arg => { MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Open(); }, 0.5f);
                }
                else
                {
                    MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Open();
                }
            }
            else if (MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsOpen)
            {
                // From the building view, the world view is opened first and the fief screen
                // follows 0.02 s later. If neither view is open, nothing happens.
                MediatorManager.Ins.OpenWorld();
                TimerMgr.Ins.AddTimer(_arg => { MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Open(); }, 0.02f);
            }
        }
    }

    /// <summary>
    /// 切换按钮
    /// </summary>
    /// <param name="source"></param>
    void SwitchBtnClick(CButton source)
    {
        // isSwitch is false after FirstOpen, so the first click collapses the menus and the next
        // click restores them.
        isSwitch = !isSwitch;
        if (isSwitch)

        {
            // Collapsed targets push the bottom grid to x = 1100 and the right grid to y = -1000
            // over 0.5 s, starting from their current positions.
            Singleton<DoTweenUtil>.Ins.DOLocalMove(grid_menu_bottom.tf, grid_menu_bottom.tf.localPosition, new Vector3(1100f, 0f, 0f), 0.5f);
           Singleton<DoTweenUtil>.Ins.DOLocalMove(grid_menu_right.tf, grid_menu_right.tf.localPosition, new Vector3(0f, -1000f, 0f), 0.5f);


            sp_switch.tf.localEulerAngles = Vector3.zero;
            sp_bottom_bg.SetActive(false);
        }
        else
        {
            // Expanded targets are bottom x = 270 and right y = -249. Because each tween starts
            // from the current position, a click during a tween reverses it smoothly.
            Singleton<DoTweenUtil>.Ins.DOLocalMove(grid_menu_bottom.tf, grid_menu_bottom.tf.localPosition, new Vector3(270f, 0f, 0f), 0.5f);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(grid_menu_right.tf, grid_menu_right.tf.localPosition, new Vector3(0f, -249f, 0f), 0.5f);

            sp_switch.tf.localEulerAngles = new Vector3(0f, 0f, 180f);
            sp_bottom_bg.SetActive(true);
        }
    }
    #endregion

    #region 根据事件刷新红点

    /// <summary>
    /// A role update can change the official position used for the fief dot and the data behind the
    /// general and guard dots.
    /// </summary>
    void UpdateRole()
    {
        //采邑
        RefreshFiefRedPointShow();

        //将领
        RefreshRedPointGeneral();

        //警戒
        RefreshRedPointGuard();
    }

    void UpdateRoleLevel()
    {
        // Visibility is recomputed before the dots below, so any dot that depends on a button
        // being open sees the new level.
        CheckOpenLevel();

        FiefBuildingData.Ins.CheckOpenLevel();

        //谋略
        RefreshRedPointStrategics();

        //系统开启检测
        SystemOpenMgr.Ins.CheckSystemOpen();

        // The top view's preview buttons and the country war entry also depend on role level, so
        // they are refreshed last.
        menuUpMediatorView.UpdatePreSystemBtn(true);

        RefreshBtnCountryWar();
    }

    void UpdateItem(int itemId)
    {
        //祭祀
        RefreshSacrificeRedPointShow(itemId);
        //背包
        RefreshBagRedPointShow(itemId);

        
        //将领红点
        if (itemId == 1030201 || itemId == 1030202 || itemId == 1050101 || itemId == 1050102)
        {
            RefreshRedPointGeneral();
        }

        //谋略红点
        if (itemId == 1030101)
        {
            RefreshRedPointStrategics();
        }

        //挑战符，助力符红点
        menuUpMediatorView.RefreshPeachSwornRedPointShow(itemId);

        //掠夺符红点
        menuUpMediatorView.RefreshGrassHouseRedPointShow(itemId);
    }

    void UpdateGem(int gemId)
    {
        //根据宝石更新宝石红点
        RefreshRedPointGem();
    }

    void UpdateTeam()
    {
        RefreshRedPointGeneral();

        RefreshRedPointGuard();

        RefreshRedPointEquip();
    }

    void UpdateGeneralList()
    {
        RefreshRedPointGeneral();
    }

    private void DeleteGeneral(int obj)
    {
        RefreshRedPointGeneral();
    }

    private void AddGeneral(int obj)
    {
        RefreshRedPointGeneral();

        RefreshRedPointTavern();
    }

    private void UpdateGeneral(int generalType)
    {
        RefreshRedPointGeneral();
    }

    private void UpdateRecruitGeneralInfo(int leaderId)
    {
        RefreshRedPointTavern();
    }

    private void UpdateRecruitRenown()
    {
        RefreshRedPointTavern();
    }

    void UpdateHandbookAward()
    {
        RefreshRedPointGeneral();
        RefreshRedPointTavern();
    }

    void UpdateStrategics(int strategicsType)
    {
        RefreshRedPointStrategics();
    }

    void UpdateGuard()
    {
        RefreshRedPointGuard();
    }

    void UpdateEquip(long equipId)
    {
        RefreshRedPointEquip();
    }
    #endregion

    #region 控制UI界面和红点
    /// <summary>
    /// 刷新将领红点
    /// </summary>
    void RefreshRedPointGeneral()
    {
        LogUtil.Log_sl("RefreshRedPointGeneral");
        if (GeneralData.Ins.HasRedPoint())
        {
            sp_redpoint_btn_general.SetActive(true);
        }
        else
        {
            sp_redpoint_btn_general.SetActive(false);
        }
        // The group dot reads the member sprites' active state, so it must be recomputed after
        // this sprite is set.
        RefreshMRedPoint(btn_general);
    }

    /// <summary>
    /// 刷新酒馆红点
    /// </summary>
    void RefreshRedPointTavern()
    {
        LogUtil.Log_sl("RefreshRedPointTavern");
        if (RecruitData.Ins.HasRedPoint())
        {
            sp_redpoint_btn_tavern.SetActive(true);
        }
        else
        {
            sp_redpoint_btn_tavern.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新宝石红点
    /// </summary>
    void RefreshRedPointGem()
    {
        if (GemData.Ins.HasRedPoint())
        {
            sp_redpoint_btn_gem.SetActive(true);
        }
        else
        {
            sp_redpoint_btn_gem.SetActive(false);
        }
        // Gem belongs to the general popup group, so the general group's summary dot is
        // recomputed.
        RefreshMRedPoint(btn_general);
    }

    /// <summary>
    /// 刷新装备红点
    /// </summary>
    void RefreshRedPointEquip()
    {
        if (EquipData.Ins.HasRedPoint())
        {
            sp_redpoint_btn_equip.SetActive(true);
        }
        else
        {
            sp_redpoint_btn_equip.SetActive(false);
        }
        // Equip is also a member of the general group.
        RefreshMRedPoint(btn_general);
    }

    /// <summary>
    /// 刷新谋略红点
    /// </summary>
    void RefreshRedPointStrategics()
    {
        if (StrategicsData.Ins.HasRedPoint())
        {
            sp_redpoint_btn_strategics.SetActive(true);
        }
        else
        {
            sp_redpoint_btn_strategics.SetActive(false);
        }
        // Strategics belongs to the flag popup group.
        RefreshMRedPoint(btn_flag);
    }
    public void RefreshFlagRedPointShow(int id)
    {
        //根据军旗数据 检测 条件都足够的时候出现（点类型1、经验满足）
        //判断该军旗是否开服
        if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().isNoOpen)
        {
            return;
        }
        

        bool Isred = false;
        // The scan skips entries that are not open and stops at the first flag that qualifies.
        // Isred is set true only just before a break, so it ends true only when some flag
        // qualified.
        List<FlagVo> list = FlagData.Ins.GetFlagVoList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].messageVo != null && list[i].configVo != null)
            {
                if (list[i].messageVo.isOpen == true)
                {
                    if (list[i].configVo.ui_type == 1)
                    {
                        //点击类型直接判断消费道具等等
                        if (FlagData.Ins.JudgeIsEnoughConsume() == true)
                        {
                            Isred = true;
                            sp_redpoint_flag.SetActive(true);
                            break;
                        }
                    }
                    else if (list[i].configVo.ui_type == 2)
                    {
                        // Type 2 flags never light the dot.
                        Isred = false;
                    }
                    else if (list[i].configVo.ui_type == 3)
                    {
                        // Type 3 example: levelexp 70 plus accumulateNum 20 gives 90, which meets
                        // a Streng_up of 90 and lights the dot.
                        if (list[i].messageVo.levelexp+list[i].accumulateNum >= list[i].configVo.Streng_up)
                        {
                            Isred = true;
                            sp_redpoint_flag.SetActive(true);
                            break;
                        }
                    }
                    else
                    {
                        // An unknown ui_type is logged and the scan moves to the next flag.
                        LogUtil.LogError_sys("没有该军旗的ui类型");
                        continue;
                    }
                }
            }
        }
        sp_redpoint_flag.SetActive(Isred);
        RefreshMRedPoint(btn_flag);
    }
    /// <summary>
    /// 刷新警戒红点
    /// </summary>
    void RefreshRedPointGuard()
    {
        if (GuardData.Ins.HasRedPoint())
        {
            sp_redpoint_btn_guard.SetActive(true);
        }
        else
        {
            sp_redpoint_btn_guard.SetActive(false);
        }
        // Guard belongs to the country war popup group.
        RefreshMRedPoint(btn_country_war);
    }

    /// <summary>
    /// 点击祭祀按钮时，刷新红点显示情况
    /// </summary>
    /// <param name="itemId"></param>
    void RefreshSacrificeRedPointShow(int itemId)
    {
        // Other item ids leave the dot unchanged. Either of the two listed ids triggers a fresh
        // check of both items.
        if (itemId == 1030401 || itemId == 1030402)
        {
            ItemVo highLevelItemVo = ItemData.Ins.GetItem(1030401);
            ItemVo lowLevelItemVo = ItemData.Ins.GetItem(1030402);

            // No item held gives off. With one item present only its count decides. With both
            // present the dot is lit if either count is above zero, so counts of 0 and 3 light it.
            if (highLevelItemVo == null && lowLevelItemVo == null)
            {
                sp_sacrifice_redPoint.SetActive(false);
            }
            else if (highLevelItemVo != null && lowLevelItemVo == null)
            {
                if (highLevelItemVo.messageVo.itemNum <= 0)
                {
                    sp_sacrifice_redPoint.SetActive(false);
                }
                else
                {
                    sp_sacrifice_redPoint.SetActive(true);
                }
            }
            else if (highLevelItemVo == null && lowLevelItemVo != null)
            {
                if (lowLevelItemVo.messageVo.itemNum <= 0)
                {
                    sp_sacrifice_redPoint.SetActive(false);
                }
                else
                {
                    sp_sacrifice_redPoint.SetActive(true);
                }
            }
            else
            {
                if (highLevelItemVo.messageVo.itemNum > 0 || lowLevelItemVo.messageVo.itemNum > 0)
                {
                    sp_sacrifice_redPoint.SetActive(true);
                }
                else
                {
                    sp_sacrifice_redPoint.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化刷新背包红点显示，一般最开始调用则可
    /// </summary>
    void InitRefreshBagRedPointShow()
    {
        // Finds the first treasure-box item with a count above zero. If none is found the dot is
        // hidden.
        int itemId = -1;

        List<ItemVo> itemInfoList = ItemData.Ins.GetItemList();

        for (int i = 0; i < itemInfoList.Count; i++)
        {
            if (itemInfoList[i] != null && itemInfoList[i].configVo != null)
            {
                if (itemInfoList[i].configVo.eItemTopType == ItemTopType.treasureBox)
                {
                    if (itemInfoList[i].messageVo != null && itemInfoList[i].messageVo.itemNum > 0)
                    {
                        itemId = itemInfoList[i].configVo.id;
                        break;
                    }
                }
            }
        }
        if (itemId == -1)
        {
            sp_bag_redPoint.SetActive(false);
        }
        else
        {
            // A box that is found is passed to RefreshBagRedPointShow, which lights the dot
            // because that box's count is above zero.
            RefreshBagRedPointShow(itemId);
        }
    }

    /// <summary>
    /// 点击背包按钮时，刷新红点显示情况
    /// </summary>
    /// <param name="itemId"></param>
    void RefreshBagRedPointShow(int itemId)
    {
        // Items whose config is not a treasure box return early and leave the dot unchanged. For
        // treasure boxes the dot follows that one item's count.
        ItemVo itemVo = ItemData.Ins.GetItem(itemId);

        if (itemVo != null && itemVo.configVo != null)
        {
            if (itemVo.configVo.eItemTopType != ItemTopType.treasureBox)
            {
                return;
            }
        }

        if (itemVo.messageVo.itemNum > 0)
        {
            sp_bag_redPoint.SetActive(true);
        }
        else
        {
            sp_bag_redPoint.SetActive(false);
        }
    }
    /// <summary>
    /// Signature that matches FiefBuildingData's delegate. The int is not used for the check.
    /// </summary>
    void RefreshFiefRedPointShow(int itemId)
    {
        RefreshFiefRedPointShow();
    }

    /// <summary>
    /// 刷新采邑红点显示
    /// </summary>
    void RefreshFiefRedPointShow()
    {
        // The dot is cleared first (or lit if salary is claimable), and later steps can only turn
        // it on before returning.
        ShowFiefRedPoint(false);

        RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
        if (roleVo != null)
        {
            // Official position 6 lights the dot at once.
            if (roleVo.officialPosition == 6)
            {
                ShowFiefRedPoint(true);
                return;
            }

            //检测已经建造的建筑
            int firstFiefId = 0;
            // The check uses the first built fief building. If none is built, the first
            // ProductionConfigVo id is used instead.
            List<FiefBuildingVo> fiefBuildingVoList = FiefBuildingData.Ins.GetFiefBuildingList();
            if (fiefBuildingVoList.Count > 0)
            {
                firstFiefId = fiefBuildingVoList[0].itemId;
            }
            else
            {
                List<ProductionConfigVo> productConfigList = ConfigManager.Ins.GetList<ProductionConfigVo>();
                if (productConfigList != null && productConfigList.Count > 0)
                {
                    firstFiefId = productConfigList[0].id;
                }
            }

            // A state of 2 on that entry lights the dot with no further checks.
            if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(firstFiefId) && FiefBuildingData.Ins.dicNDItem_Vo[firstFiefId].messageVo != null && FiefBuildingData.Ins.dicNDItem_Vo[firstFiefId].messageVo.state == 2)
            {
                ShowFiefRedPoint(true);
                return;
            }

            // Config 2001 holds two levels split by ';'. With "20;40", level 45 allows 3
            // buildings, level 30 allows 2 and level 10 allows 1. The buildings already counted by
            // GetBuildingStateNum are subtracted from that number.
            string[] stateParamList = ConfigManager.Ins.Get<CurConfigConfigVo>(2001).parameter.Split(';');
            int roleLevel = roleVo.level;
            int maxBuildingNum = 0;

            if (roleLevel >= GameUtil.IntParse(stateParamList[1]))
            {
                maxBuildingNum = 3 - FiefBuildingData.Ins.GetBuildingStateNum();
            }
            else if(GameUtil.IntParse(stateParamList[0]) <= roleLevel && roleLevel< GameUtil.IntParse(stateParamList[1]))
            {
                maxBuildingNum = 2 - FiefBuildingData.Ins.GetBuildingStateNum();
            }
            else
            {
                maxBuildingNum = 1 - FiefBuildingData.Ins.GetBuildingStateNum();
            }

            // The resource check runs only while a slot is free and the entry's state is 0.
            if (maxBuildingNum > 0 && FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(firstFiefId) && FiefBuildingData.Ins.dicNDItem_Vo[firstFiefId].messageVo != null&& FiefBuildingData.Ins.dicNDItem_Vo[firstFiefId].messageVo.state==0)
            {
                ProductionConfigVo productionConfigVo = ConfigManager.Ins.Get<ProductionConfigVo>(firstFiefId);
                if (productionConfigVo != null)
                {
                    // need_id and need_num are parallel '|' lists. One entry or two entries are
                    // handled, and a list of any other length never lights the dot.
                    string[] listId = productionConfigVo.need_id.Split('|');

                    if (listId.Length == 1)
                    {
                        ItemConfigVo itemVo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(listId[0]));
                        if (itemVo != null)
                        {
                            int need_num = GameUtil.IntParse(productionConfigVo.need_num);
                            if (itemVo.eItemTopType == ItemTopType.resource)
                            {
                                // Resource items are counted through ItemManager, cast to int.
                                // Other items use the ItemData count, and a missing item leaves
                                // the dot off.
                                int num = (int)ItemManager.Ins.GetItemNum(GameUtil.IntParse(listId[0]));
                                if (need_num <= num)
                                {
                                    ShowFiefRedPoint(true);
                                }
                            }
                            else
                            {
                                ItemVo itemVo1 = ItemData.Ins.GetItem(GameUtil.IntParse(listId[0]));
                                if (itemVo1 != null)
                                {
                                    if (need_num <= itemVo1.messageVo.itemNum)
                                    {
                                        ShowFiefRedPoint(true);
                                    }
                                }
                            }
                        }
                    }
                    else if (listId.Length == 2)
                    {
                        bool isRed1 = false;
                        bool isRed2 = false;
                        ItemConfigVo itemVo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(listId[0]));
                        if (itemVo != null)
                        {
                            //检测道具/资源类型，(有几种需求类型，0-资源、1-道具)
                            int need_num = GameUtil.IntParse(productionConfigVo.need_num.Split('|')[0]);
                            if (itemVo.eItemTopType == ItemTopType.resource)
                            {
                                int num = (int)ItemManager.Ins.GetItemNum(GameUtil.IntParse(listId[0]));
                                if (need_num <= num)
                                {
                                    isRed1 = true;
                                }
                            }
                            else
                            {
                                ItemVo itemVo1 = ItemData.Ins.GetItem(GameUtil.IntParse(listId[0]));
                                if (itemVo1 != null)
                                {
                                    if (need_num <= itemVo1.messageVo.itemNum)  //如果需求数量小于等于库存道具数量，则为其需求道具数量充足
                                    {
                                        isRed1 = true;
                                    }
                                }
                            }
                        }

                        itemVo = ConfigManager.Ins.Get<ItemConfigVo>(GameUtil.IntParse(listId[1]));
                        if (itemVo != null)
                        {
                            //检测道具/资源类型，(有几种需求类型，0-资源、1-道具)
                            int need_num = GameUtil.IntParse(productionConfigVo.need_num.Split('|')[1]);
                            if (itemVo.eItemTopType == ItemTopType.resource)
                            {
                                int num = (int)ItemManager.Ins.GetItemNum(GameUtil.IntParse(listId[1]));
                                if (need_num <= num)
                                {
                                    isRed2 = true;
                                }
                            }
                            else
                            {
                                ItemVo itemVo1 = ItemData.Ins.GetItem(GameUtil.IntParse(listId[1]));
                                if (itemVo1 != null)
                                {
                                    if (need_num <= itemVo1.messageVo.itemNum)  //如果需求数量小于等于库存道具数量，则为其需求道具数量充足
                                    {
                                        isRed2 = true;
                                    }
                                }
                            }
                        }
                        // With two requirements, both must be met. For example, 500 of 400 needed
                        // and 1 of 2 needed leaves the dot off.
                        if (isRed1 && isRed2)
                        {
                            ShowFiefRedPoint(true);
                        }
                    }
                } 
            }
        }
    }

    /// <summary>
    /// 刷新征战界面红点，我们只关系 竞技场、异闻录
    /// </summary>
    void RefreshInstanceRedPointShow()
    {
        bool isRedPoint = false;

        // An openable arena box lights the dot, and the instance loop below may also light it.
        if (ArenaData.Ins.CheckCanOpenBox())
        {
            isRedPoint = true;
        }

        // Only instance types 3 to 7 inclusive are checked, and a type missing from the dictionary
        // is skipped.
        for (int i = 3; i <= 7; i++)
        {
            if (InstanceData.Ins.dicInstanceType_Vo.ContainsKey(i))
            {
                InstanceTypeVo instanceTypeVo = InstanceData.Ins.dicInstanceType_Vo[i];

                if (instanceTypeVo.messageVo != null)
                {
                    RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                    if (roleVo != null && roleVo.level >= instanceTypeVo.configVo.openlevel)
                    {
                        int instanceNum = InstanceData.Ins.GetVipFreeNum(i);
                        // Tries left are day_number plus the VIP free count minus the used count.
                        // For example, 5 + 2 - 7 = 0 gives no dot, and 5 + 2 - 6 = 1 lights it.
                        if (instanceTypeVo.configVo.day_number + instanceNum - instanceTypeVo.messageVo.count > 0)
                        {
                            isRedPoint = true;
                            break;
                        }
                    }
                }
            }
        }
        sp_instance_redPoint.SetActive(isRedPoint);
    }

    void UpdateInstanceLeftNum(int insType)
    {
        RefreshInstanceRedPointShow();
    }

    void UpdateAssistantRedPointShow(long rewardId)
    {
        bool isShow = false;
        List<AtkTownRewardVo> atkTownRewardList = PrivilegeAssistantData.Ins.GetAtkTownRewardList();
        if (atkTownRewardList.Count > 0)
        {
            isShow = true;
        }
        sp_redpoint_btn_assistant.SetActive(isShow);
    }

    /// <summary>
    /// 刷新国战入口
    /// </summary>
    public void RefreshBtnCountryWar()
    {
        // Returns while the components are not yet bound, since everything below uses them.
        if (!isInit)
        {
            return;
        }
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        // The effect is hidden first, and only the in-window branch turns it back on.
        if (eff_guozhantishi != null)
        {
            eff_guozhantishi.SetActive(false);
        }

        if (role != null)
        {
            int countryWarOpenLevel = CountryWarData.Ins.countryWarOpenPlayerLevel;
            // Below the open level the button is disabled and the tip shows the required level
            // followed by language text 593.
            if (role.level < countryWarOpenLevel)
            {
                btn_country_war.SetEnableDelegate(null);
                btn_country_war.SetEnable(false);
                lbl_countrywar_tip.SetActive(true);
                lbl_countrywar_tip.Text = countryWarOpenLevel + Language.GetTextByLanguageId(593);
            }
            else
            {
                btn_country_war.SetEnableDelegate(null);
                btn_country_war.SetEnable(true);
                var serverTime = Game.Ins.serverTime;
                int hour = serverTime.Hour;
                // Current server time in minutes since midnight, for example 13:30 gives 810.
                int minutes = hour * 60 + serverTime.Minute;
                // Windows are scanned in order. With start hours [12, 20], 60 minutes each, and
                // 13:30: window 0 is past (810 > 780), so the tip briefly points to index 1; then
                // 13 < 20 stops the loop with a tip for 20. After the last window,
                // SetCountryWarTip(2) wraps to the first start hour.
                for (int i = 0; i < CountryWarData.Ins.countryWarStartHours.Length; i++)
                {
                    int startHours = CountryWarData.Ins.countryWarStartHours[i];
                    int durationMin = CountryWarData.Ins.countryWarDurationMin[i];

                    //时间段之前(还未开始)
                    if (hour < startHours)
                    {
                        ShowGZEff(false);
                        lbl_countrywar_tip.SetActive(true);
                        lbl_countrywar_tip.Text = startHours + Language.GetTextByLanguageId(594);
                        break;
                    }
                    //时间段过中间和最后可直接进入国战界面
                    else if (minutes <= startHours * 60 + durationMin)
                    {
                        // Inside a window the tip is hidden and the effect shown only when
                        // CountryWarMgr reports the war open; otherwise the tip names the next
                        // window.
                        if (!CountryWarMgr.Ins.IsCountryOpen())
                        {
                            SetCountryWarTip(i + 1);
                        }
                        else
                        {
                            lbl_countrywar_tip.SetActive(false);
                            ShowGZEff(true);
                        }

                        break;
                    }
                    //过了最后一个时间段，明天第一个开始
                    else
                    {
                        SetCountryWarTip(i + 1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置国战开启提示
    /// </summary>
    /// <param name="index"></param>
    void SetCountryWarTip(int index)
    {
        string text = string.Empty;
        // An index past the last window wraps to the first start hour, and language text 595 is
        // put in front of it.
        if (index < CountryWarData.Ins.countryWarStartHours.Length)
        {
            text = CountryWarData.Ins.countryWarStartHours[index] + Language.GetTextByLanguageId(594);
        }
        else
        {
            text = Language.GetTextByLanguageId(595) + CountryWarData.Ins.countryWarStartHours[0] + Language.GetTextByLanguageId(594);
        }
        ShowGZEff(false);
        lbl_countrywar_tip.SetActive(true);
        lbl_countrywar_tip.Text = text;
    }

    /// <summary>
    /// The effect object is created on the first show and only toggled afterwards, so repeated
    /// refreshes never stack effects.
    /// </summary>
    private void ShowGZEff(bool show)
    {
        if (show)
        {
            if (eff_guozhantishi == null)
            {
                eff_guozhantishi = Singleton<EffectManager>.Ins.PlayUiEffect("guozhan_tishi", btn_country_war.tf, sp_countrywar_icon.GetWidget(), 0f, true);
            }
            else
            {
                eff_guozhantishi.SetActive(true);
            }
        }
        else if (eff_guozhantishi != null)
        {
            eff_guozhantishi.SetActive(false);
        }
    }
    #endregion

    #region 设置世界界面和其他
    /// <summary>
    /// 设置是否为世界界面
    /// </summary>
    public void IsWorld(bool isWorld)
    {
        // The new view is stored first, because ShowFiefRedPoint and CheckOpenLevel read isWorld
        // later.
        this.isWorld = isWorld;
        int roleLevel = RoleData.Ins.GetCurRole().level;

        #region switch world/local

        // World-view buttons. Each is shown only in the world view and only when its flag from
        // CheckOpenLevel is set.
        btn_building.SetActive(isWorld);

        btn_task.SetActive(isWorld && isTaskOpen);

        // Fief also shows during preview. It is enabled only once it is open; while in preview
        // SetPreBtn keeps it disabled.
        btn_fief.SetActive(isWorld && (isFiefOpen || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.fief)));

        if (isFiefOpen)
        {
            btn_fief.SetEnable(true);
            lbl_unlocklevel_fief.SetActive(false);
        }

        btn_guard.SetActive(isWorld && isGuardOpen);

        // && binds tighter than ||, so a previewed expedition button shows in both views, while an
        // open one shows only in the world view.
        btn_expedition.SetActive(isWorld && isExpeditionOpen || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.expedition));

        if (isExpeditionOpen)
        {
            btn_expedition.SetEnable(true);
            lbl_unlocklevel_exp.SetActive(false);
        }

        btn_conquer.SetActive(isWorld && isConquerOpen);

        btn_country_war.SetActive(isWorld && MediatorManager.Ins.IsSystemOpen<CountryWarMediator>(false));

        #endregion

        #region switch world/local
        // In the local view one of these two buttons shows, depending on whether the guide battle
        // is complete.
        btn_world.SetActive(!isWorld && GuideMgr.Ins.IsGuideBattleComplete());
        btn_guide_instance.SetActive(!isWorld && GuideMgr.Ins.IsGuideBattleComplete() == false);
        #endregion

        #region switch world/local

        btn_rank.SetActive(!isWorld && isRankOpen);

        // Local-view buttons follow the same open-or-preview rule as the world-view ones.
        btn_build.SetActive(!isWorld && (isBuildOpen || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.build_build)));

        if (isBuildOpen)
        {
            btn_build.SetEnable(true);
            lbl_unlocklevel_build.SetActive(false);
        }
        btn_achieve.SetActive(!isWorld && roleLevel >= Singleton<CurConfigManager>.Ins.AchieveOpenLevel);
        #endregion

        #region 特权 world/local

        //特权鬼市
        menuUpMediatorView.btn_001_pay.SetActive(true);

        // Vitality in the top view shows when it is open or in preview, and is enabled only when
        // isVitality is set.
        menuUpMediatorView.btn_004_vitality.SetActive(menuUpMediatorView.isVitality || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.vitality));
        if (menuUpMediatorView.isVitality)
        {
            menuUpMediatorView.btn_004_vitality.SetEnable(true);
            menuUpMediatorView.lbl_unlocklevel_vitality.SetActive(false);
        }
        #endregion
        
        // Reposition packs the right grid after the visibility changes above.
        grid_menu_right.Reposition();
    }
    #endregion

    #region 开启状态&提示气泡
    /// <summary>
    /// 刷新按钮是否开启的状态
    /// </summary>
    void CheckOpenLevel()
    {
        // The top view runs its own level checks before the bottom and right buttons.
        menuUpMediatorView.CheckOpenLevel();

        if (RoleData.Ins.GetCurRole() != null)
        {
            int roleLevel = RoleData.Ins.GetCurRole().level;
            int worldLevel = RoleData.Ins.GetCurRole().worldLevel;

            //将领
            btn_general.SetActive((roleLevel >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel));

            //酒馆
            btn_tavern.SetActive((roleLevel >= Singleton<CurConfigManager>.Ins.TavernOpenPlayerLevel));

            //宝石
            btn_gem.SetActive(roleLevel >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.gem));
            btn_grainPrint.SetActive((roleLevel >= Singleton<CurConfigManager>.Ins.WenYinOpenPlayerLevel));
            // Previewed buttons can be visible yet disabled. They are enabled only once the real
            // level is reached.
            if (roleLevel >= Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel)
            {
                btn_gem.SetEnable(true);
                lbl_unlocklevel_gem.SetActive(false);
            }

            //装备
            btn_equip.SetActive(roleLevel >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.equip));
            if (roleLevel >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
            {
                btn_equip.SetEnable(true);
                lbl_unlocklevel_equip.SetActive(false);
            }

            //谋略
            btn_strategics.SetActive(roleLevel >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.strategies));
            if (roleLevel >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel)
            {
                btn_strategics.SetEnable(true);
                lbl_unlocklevel_strategics.SetActive(false);
            }

            //军旗
            btn_flag.SetActive(roleLevel >= Singleton<CurConfigManager>.Ins.FlagOpenPlayerLevel);
            // After the flag level is reached, every run of this method calls StartFlagTipShow,
            // and each call schedules its own show and hide timers.
            if (roleLevel >= Singleton<CurConfigManager>.Ins.FlagOpenPlayerLevel)
            {
                //军旗开启后判断是否需要提示
                StartFlagTipShow();
            }

            //背包
            btn_backpack.SetActive(roleLevel >= Singleton<CurConfigManager>.Ins.BackpackOpenPlayerLevel);

            //祭祀
            btn_sacrifice.SetActive(roleLevel >= Singleton<CurConfigManager>.Ins.SacrificeOpenPlayerLevel);

            //征战
            btn_instance.SetActive(roleLevel >= Singleton<CurConfigManager>.Ins.InstanceOpenPlayerLevel);

            //圣战 征服
            isConquerOpen = worldLevel >= ConquerData.Ins.conquerNeedWorldLevel;

            //助手
            bool bShow = roleLevel >= Singleton<CurConfigManager>.Ins.AssistantOpenPlayerLevel;
            btn_assistant.SetActive(bShow);
            if (bShow)
            {
                // The one-time flag on AssistantMgr makes the first bubble appear as soon as the
                // assistant button first shows, and never again after that.
                if (AssistantMgr.Ins.isFirstTimeShowTips)
                {
                    AssistantMgr.Ins.isFirstTimeShowTips = false;
                    //第一次显示菜单界面时立即显示气泡
                    StartShowAssistantTips();
                }
            }

            //警戒
            isGuardOpen = (roleLevel >= Singleton<CurConfigManager>.Ins.GuardOpenPlayerLevel && worldLevel >= Singleton<CurConfigManager>.Ins.GuardOpenWorldLevel);

            //采邑
            isFiefOpen = roleLevel >= Singleton<CurConfigManager>.Ins.FiefOpenPlayerLevel;
           
            //战事
            isTaskOpen = roleLevel >= Singleton<CurConfigManager>.Ins.TaskOpenPlayerLevel;

            //征战排名
            isRankOpen = roleLevel >= Singleton<CurConfigManager>.Ins.RankOpenPlayerLevel;

            //建造
            isBuildOpen = roleLevel >= Singleton<CurConfigManager>.Ins.BuildOpenPlayerLevel;

            //远征
            isExpeditionOpen = roleLevel >= Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel;
        }
        else
        {
            //将领
            btn_general.SetActive(false);

            //酒馆
            btn_tavern.SetActive(false);

            //宝石
            btn_gem.SetActive(false);
            //装备
            btn_equip.SetActive(false);

            //谋略
            btn_strategics.SetActive(false);

            //军旗
            btn_flag.SetActive(false);

            //背包
            btn_backpack.SetActive(false);

            //祭祀
            btn_sacrifice.SetActive(false);

            //征战
            btn_instance.SetActive(false);

            //助手
            btn_assistant.SetActive(false);

            isGuardOpen = false;
            isFiefOpen = false;
            isTaskOpen = false;
            isRankOpen = false;
            isBuildOpen = false;
            isExpeditionOpen = false;
        }

        // Right-side visibility is reapplied with the current view so the flags set above take
        // effect.
        IsWorld(isWorld);

        //调整岸边排版,需要坐标精确位置
        int showSize = 0;
        // Counts only the active children of the bottom grid.
        for (int i = 0; i < grid_menu_bottom.Go.transform.childCount; i++)
        {
            Transform child = grid_menu_bottom.Go.transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                showSize += 1;
            }
        }

        // Each visible button moves the background 77 units left. For example, 6 visible buttons
        // give x = 722 - 462 = 260.
        sp_bottom_bg.tf.localPosition = new Vector2(722 - showSize * 77, -59f);
        grid_menu_bottom.Reposition();

        grid_menu_right.Reposition();

        //预览状态按钮刷新
        menuUpMediatorView.SetBtnPreviewAlwaysRight();
    }
    #endregion

    #region 远征
    /// <summary>
    /// 刷新远征状态
    /// </summary>
    public void RefreshExpeditionState()
    {
        // While expedition is closed, icon and effect states are left as they are.
        if (!isExpeditionOpen)
        {
            return;
        }

        ExpedInfoMessageVo expedInfoVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (expedInfoVo != null)
        {
            // Only state 2 shows the double effect. Every other state sets colors from
            // canexpedcount and technologyRewardMui.
            if (expedInfoVo.state == 2)    //已接受
            {
                //远征条
                go_double_effect.SetActive(true);
            }
            else
            {
                go_double_effect.SetActive(false);
                // A count of 0 grays the icon and shows the progress label that
                // RefreshExpedProgress advances.
                if (expedInfoVo.canexpedcount == 0)    //远征未结束
                {
                    //非双倍状态0倍，图标只有防御类型远征开启不亮
                    sp_double_iconBg.SetActive(false);
                    lbl_exp_progerss.SetActive(true);
                    sp_expedition_icon.SetSpriteColor(Const.ColorGray);
                    lbl_exp_progerss.SetColor(Color.white);
                }
                else
                {
                    // technologyRewardMui values other than 1 and 2 leave the double icon and
                    // label as they were.
                    if (expedInfoVo.technologyRewardMui == 1)    //远征双倍关闭
                    {
                        //非双倍状态0倍，隐藏进度条
                        sp_double_iconBg.SetActive(false);
                        lbl_exp_progerss.SetActive(false);
                        sp_expedition_icon.SetSpriteColor(Color.white);
                        lbl_exp_progerss.SetColor(Color.white);
                    }
                    else if (expedInfoVo.technologyRewardMui == 2)    //远征双倍开启
                    {
                        //只开启双倍状态，0倍，隐藏进度条
                        sp_double_iconBg.SetActive(true);
                        lbl_exp_progerss.SetActive(false);
                        sp_expedition_icon.SetSpriteColor(Color.white);
                        lbl_exp_progerss.SetColor(Color.white);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 远征的文本刷新显示
    /// </summary>
    public void RefreshExpProgressShow(string progress)
    {
        lbl_exp_progerss.Text = progress;

        // The red dot is decided by comparing text with language 596, so it appears only when the
        // label shows exactly that string.
        if (progress == Language.GetTextByLanguageId(596))  //点击领取
        {
            sp_expedition_redPoint.SetActive(true);
        }
        else
        {
            sp_expedition_redPoint.SetActive(false);
        }
    }

    /// <summary>
    /// 根据计时器刷新远征进度数据
    /// </summary>
    void RefreshExpedProgress()
    {
        // Returns until Init has bound the labels.
        if (!isInit)
        {
            return;
        }
        // Local ticking pauses while the expedition screen is open.
        if (!MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().IsOpen)
        {
            ExpedInfoMessageVo expedVo = ExpeditionData.Ins.curExpedInfoMessageVo;
            // Ticks only when no claimable count is left, the state is 0 and increasespeed is
            // non-zero.
            if (expedVo != null && expedVo.canexpedcount == 0 && expedVo.state == 0 && expedVo.increasespeed != 0)
            {
                // With increasespeed 3, progress rises by 1 every 3 s of Time.time measured from
                // lastTextStartTime.
                if (Time.time - lastTextStartTime >= expedVo.increasespeed)
                {
                    lastTextStartTime = Time.time;
                    // Progress is incremented on the shared ExpeditionData object, so other
                    // readers of curExpedInfoMessageVo see the local tick.
                    expedVo.progress += 1;

                    SetExpedProgress(expedVo, false);
                }
            }
        }
    }

    void SetExpedProgress()
    {
        // Server-driven path. isPush true only redraws the percentage and never converts a full
        // progress into a claimable count.
        ExpedInfoMessageVo curExpedInfo = ExpeditionData.Ins.curExpedInfoMessageVo;
        SetExpedProgress(curExpedInfo, true);
    }

    void SetExpedProgress(ExpedInfoMessageVo curExpedInfo, bool isPush)
    {
        // Runs only when canexpedcount is 0. Once the conversion below raises it, the percentage
        // stops updating.
        if (curExpedInfo != null && curExpedInfo.canexpedcount == 0)
        {
            if (curExpedInfo.progress < curExpedInfo.maxProgress)
            {
                // Example: progress 3 of 8 gives (int)(0.375 * 100) = 37, shown as "37%".
                string progressVal = (int)((float)curExpedInfo.progress / (float)curExpedInfo.maxProgress * 100) + "%";
                RefreshExpProgressShow(progressVal);
            }
            else if (curExpedInfo.progress == curExpedInfo.maxProgress && isPush == false)
            {
                // Reaching the maximum on a local tick adds the technology expedition count and
                // switches the label to the claim text, which also lights the red dot.
                curExpedInfo.canexpedcount += BuildingTechnologyData.Ins.ExpeditionCount;
                RefreshExpeditionState();
                RefreshExpProgressShow(Language.GetTextByLanguageId(596));  //点击领取
            }
        }
    }
    #endregion

    #region 建造
    /// <summary>
    /// 显示建造队列
    /// </summary>
    private void RefreshBuildCount()
    {
        // Skipped while the menu is closed or the build button is hidden or disabled, which
        // includes preview.
        if (IsOpen && btn_build.GetActive() && btn_build.GetEnable())
        {
            int curCount = BuildingData.Ins.GetCurBuildCount();
            if (!lbl_build_count.GetActive())
            {
                lbl_build_count.SetActive(true);
            }

            if (curCount > 0)
            {
                // The current count gets one color string when above zero and another when zero,
                // followed by "/max" in a fixed color. For example, 1 of 2 shows "1/2".
                lbl_build_count.Text = Const.GetColorString(curCount.ToString(), Const.greenTextColor) + Const.GetColorString("/" + RoleData.Ins.GetCurRole().maxBuildCount, "bebeb7");
            }
            else
            {
                lbl_build_count.Text = Const.GetColorString(curCount.ToString(), "dd3030") + Const.GetColorString("/" + RoleData.Ins.GetCurRole().maxBuildCount, "bebeb7");
            }


            // The dot shows while the current count is below the role's maxBuildCount.
            if (RoleData.Ins.GetCurRole() != null && curCount < RoleData.Ins.GetCurRole().maxBuildCount)
            {
                sp_redpoint_btn_build.SetActive(true);
            }
            else
            {
                sp_redpoint_btn_build.SetActive(false);
            }
        }
    }

    #endregion

    #region 底部菜单栏多按钮
    /// <summary>
    /// 多按钮组点击
    /// </summary>
    private void OnMultiButtonClick(CButton btn)
    {
        // All three popups are hidden and the list cleared first, so only the clicked group can be
        // shown.
        curMultiOpenList.Clear();
        curMultiGrid = null;

        go_multi_general.SetActive(false);
        go_multi_flag.SetActive(false);
        go_multi_countrywar.SetActive(false);
        m_TargetBtn = btn;
        // The assistant step defaults to General and each branch overrides it.
        AssistantStepTypes step = AssistantStepTypes.General;
        if (btn == btn_m_general)
        {
            curMultiGameObject = go_multi_general;
            this.m_Move = m_MoveV;
            curMultiGrid = grid_m_general;
            // The group's base button is always first, and optional members are added only when
            // their system is open, or in some cases in preview.
            curMultiOpenList.Add(btn_general);
            if (MediatorManager.Ins.IsSystemOpen<GemMediator>(false) || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.gem))
            {
                curMultiOpenList.Add(btn_gem);
            }
            if (MediatorManager.Ins.IsSystemOpen<EquipMediator>(false) || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.equip))
            {
                curMultiOpenList.Add(btn_equip);
            }
            if (MediatorManager.Ins.IsSystemOpen<GrainPrintingMediator>(false))
            {
                curMultiOpenList.Add(btn_grainPrint);
            }

            if (general_holderView == null)
            {
                general_holderView = go_holder_general.AddItem<ComponentHolderView>();
            }
            // The holder is sized to the member count before the popup shows.
            general_holderView.RefreshHolder(curMultiOpenList.Count);
            step = AssistantStepTypes.General;
        }
        else if (btn == btn_m_flag)
        {
            curMultiGameObject = go_multi_flag;
            this.m_Move = m_MoveV;
            curMultiGrid = grid_m_flag;
            curMultiOpenList.Add(btn_flag);
            if (MediatorManager.Ins.IsSystemOpen<StrategicsMediator>(false) || SystemOpenMgr.Ins.IsOnPreview(SysOpenType.strategies))
            {
                curMultiOpenList.Add(btn_strategics);
            }

            if (flag_holderView == null)
            {
                flag_holderView = go_holder_flag.AddItem<ComponentHolderView>();
            }
            flag_holderView.RefreshHolder(curMultiOpenList.Count);
            step = AssistantStepTypes.ClickFlag;
        }
        else if (btn == btn_country_war)
        {
            curMultiGameObject = go_multi_countrywar;
            this.m_Move = m_MoveH;
            curMultiGrid = grid_m_countrywar;
            curMultiOpenList.Add(btn_m_countrywar);
            if (MediatorManager.Ins.IsSystemOpen<ConquerMediator>(false))
            {
                curMultiOpenList.Add(btn_conquer);
            }
            if (MediatorManager.Ins.IsSystemOpen<GuardMediator>(false))
            {
                curMultiOpenList.Add(btn_guard);
            }

            if (countrywar_holderView == null)
            {
                countrywar_holderView = go_holder_countrywar.AddItem<ComponentHolderView>();
            }
            countrywar_holderView.RefreshHolder(curMultiOpenList.Count);
            step = AssistantStepTypes.CountryWar;
        }

        // With one member the popup is skipped and that screen opens directly through the branches
        // below.
        if (curMultiOpenList.Count > 1)
        {
            //显示信息，播放动画
            go_multiButtons.SetActive(true);
            curMultiGameObject.SetActive(true);
            for (int i = 0; i < curMultiOpenList.Count; i++)
            {
                // Members are activated explicitly, because CheckOpenLevel and IsWorld may have
                // hidden them on the main bar.
                curMultiOpenList[i].SetActive(true);
            }

            if (curMultiGrid != null)
            {
                //重新排列
                curMultiGrid.Reposition();
            }

            Vector2 objPos = AssistantMgr.Ins.GetGoPos(m_TargetBtn.tf);
            // Opens by sliding from objPos - m_Move to objPos + m_Move in 0.1 s, relative to the
            // clicked button's position from AssistantMgr.
            Singleton<DoTweenUtil>.Ins.DOLocalMove(curMultiGameObject.tf, objPos - m_Move, objPos + m_Move, 0.1f);
            AssistantMgr.Ins.CheckAssistantStep(step, 0f);
        }
        else if (btn == btn_m_general)
        {
            //当因为功能没开启，将领界面也被精简掉的时候
            MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Open();
            // In the single-member case the general screen and its assistant step are triggered as
            // if from the full group.
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.General, 0f);
                
        }
        else if (btn == btn_m_flag)
        {
            //当因为功能没开启，将领界面也被精简掉的时候
            MediatorManager.Ins.GetBaseMediator<FlagMediator>().Open();
        }
        else if (btn == btn_country_war)
        {
            //当因为功能没开启，将领界面也被精简掉的时候
            MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().Open();
        }
    }

    /// <summary>
    /// 多按钮组打开时的遮罩
    /// </summary>
    private void OnMMaskClick(CButton btn)
    {
        // Plays the opening tween in reverse. The button argument is not read, which lets
        // HideMMask pass null.
        Vector2 objPos = AssistantMgr.Ins.GetGoPos(m_TargetBtn.tf);
        Singleton<DoTweenUtil>.Ins.DOLocalMove(curMultiGameObject.tf, objPos + m_Move, objPos - m_Move, 0.1f);
        // The container is hidden after 0.2 s, longer than the 0.1 s tween, so the slide finishes
        // first.
        TimerMgr.Ins.AddTimer(arg =>
        {
            go_multiButtons.SetActive(false);
        }, 0.2f);
    }
    /// <summary>
    /// 强制隐藏多按钮
    /// </summary>
    private void HideMMask()
    {
        // Closes only when a popup is showing, which also guarantees that m_TargetBtn and
        // curMultiGameObject have been set.
        if (go_multiButtons.GetActive())
        {
            OnMMaskClick(null);
        }
    }
    /// <summary>
    /// 刷新底部菜单栏多按钮组红点
    /// </summary>
    private void RefreshMRedPoint(CButton btn)
    {
        // Only the three group openers are recognized. The grain print dot is not part of the
        // general group's OR.
        if (btn == btn_general)
        {
            sp_redpoint_mgeneral.SetActive(sp_redpoint_btn_general.GetActive() || sp_redpoint_btn_gem.GetActive() || sp_redpoint_btn_equip.GetActive());
        }
        else if (btn == btn_flag)
        {
            sp_redpoint_mflag.SetActive(sp_redpoint_flag.GetActive() || sp_redpoint_btn_strategics.GetActive());
        }
        else if (btn == btn_country_war)
        {
            // Conquer and guard together light the country war group's dot.
            sp_redpoint_mcountrywar.SetActive(sp_conquer_redPoint.GetActive() || sp_redpoint_btn_guard.GetActive());
        }
    }
    #endregion

    #region 圣战
    /// <summary>
    /// 刷新征服红点
    /// </summary>
    void RefreshConquerRedPoint()
    {
        if (ConquerData.Ins.HadRewardsToGet())
        {
            sp_conquer_redPoint.SetActive(true);
        }
        else
        {
            sp_conquer_redPoint.SetActive(false);
        }
        // Conquer is a member of the country war group.
        RefreshMRedPoint(btn_country_war);
    }
    #endregion

    #region 成就
    /// <summary>
    /// 刷新任务成就红点
    /// </summary>
    void RefreshAchieveRedPoint()
    {
        sp_achieve_redPoint.SetActive(AchieveData.Ins.IsShowRedPointOnMenu());
    }
    #endregion

    #region 顶部菜单
    /// <summary>
    /// 获取菜单栏顶部菜单
    /// </summary>
    /// <returns></returns>
    public MenuUpMediatorView GetMenuTopView()
    {
        return menuUpMediatorView;
    }
    #endregion

    #region 采邑
    /// <summary>
    /// 设置采邑红点
    /// </summary>
    void ShowFiefRedPoint(bool show)
    {
        bool redPoint = false;
        // A claimable salary (state Get) lights the dot on its own, whatever show is.
        FiefSalaryVo curSalaryVo = FiefSalaryData.Ins.GetFiefSalaryVo(FiefSalaryData.Ins.curSalaryId);
        if (curSalaryVo != null)
        {
            if (curSalaryVo.state == SalaryType.Get)
            {
                redPoint = true;
            }
        }
        // Otherwise all four must hold. For example, show true in the local view leaves the dot
        // off.
        if ((show == true && isWorld == true && isFiefOpen == true && btn_fief.GetEnable()) || redPoint)
        {
            sp_fief_redPoint.SetActive(true);
        }
        else
        {
            sp_fief_redPoint.SetActive(false);
        }
    }
    #endregion

    #region 系统开启引导模块
    /// <summary>
    /// 提前预览状态对按钮的刷新
    /// </summary>
    public void SetPreBtnState(SystemOpenConfigVo vo, Color btnColor, bool showPreLabel)
    {
        // Each listed system-open id maps to one button, its unlock label and its red dot; other
        // ids are ignored.
        switch (vo.id)
        {
            case 30002:
                // The build count label hides while the build preview label shows.
                lbl_build_count.SetActive(!showPreLabel);
                SetPreBtn(vo, btn_build, btnColor, lbl_unlocklevel_build, showPreLabel, sp_redpoint_btn_build);
                break;
            case 30003:
                SetPreBtn(vo, btn_fief, btnColor, lbl_unlocklevel_fief, showPreLabel, sp_fief_redPoint);
                break;
            case 30004:
                SetPreBtn(vo, menuUpMediatorView.btn_004_vitality, btnColor, menuUpMediatorView.lbl_unlocklevel_vitality, showPreLabel, menuUpMediatorView.sp_vitality_redPoint);
                break;
            case 30007:
                SetPreBtn(vo, btn_gem, btnColor, lbl_unlocklevel_gem, showPreLabel, sp_redpoint_btn_gem);
                break;
            case 30009:
                SetPreBtn(vo, btn_equip, btnColor, lbl_unlocklevel_equip, showPreLabel, sp_redpoint_btn_equip);
                break;
            case 30015:
                SetPreBtn(vo, btn_strategics, btnColor, lbl_unlocklevel_strategics, showPreLabel, sp_redpoint_btn_strategics);
                break;
            case 30017:
                SetPreBtn(vo, btn_expedition, btnColor, lbl_unlocklevel_exp, showPreLabel, sp_expedition_redPoint, sp_expedition_icon);
                break;
            case 30022:
                SetPreBtn(vo, btn_guard, btnColor, lbl_unlocklevel_guard, showPreLabel, sp_redpoint_btn_guard);
                break;
        }
    }

    void SetPreBtn(SystemOpenConfigVo vo, CButton btn, Color btnColor, CLabel preLabel, bool showPreLabel, CSprite redPoint, CSprite sprite = null)
    {
        // When an icon sprite is given it is tinted instead of the button, as the expedition case
        // does.
        if (sprite != null)
        {
            sprite.SetSpriteColor(btnColor);
        }
        else if (btn != null)
        {
            btn.SetSpriteColor(btnColor);
        }
        preLabel.SetActive(showPreLabel);
        btn.SetEnableDelegate(null);
        btn.SetEnable(!showPreLabel);
        // The label always shows the first LevelUnLock entry followed by language text 593, even
        // when it is hidden.
        preLabel.Text = vo.LevelUnLock[0] + Language.GetTextByLanguageId(593); // 需要角色达到X级
        // Dots are hidden during preview. Leaving preview does not relight them, so the owning
        // refresh has to run again.
        if (showPreLabel)
        {
            redPoint.SetActive(false);
        }

        // The fief dot is recomputed on leaving preview because it was hidden while in preview.
        // The check depends on an exact Color.white match.
        if (btnColor == Color.white && vo.id == 30003)
        {
            RefreshFiefRedPointShow();
        }
    }

    public void PlayEffectOnMoveEnd()
    {
        CButton btn = null;
        // Maps the name stored in SystemOpenMgr to a button; unknown names play nothing.
        // "BtnGeneral" points to the group button, not btn_general.
        switch (SystemOpenMgr.Ins.moveEndEffectBtnName)
        {
            case "BtnTaskPos":
                btn = btn_task;
                break;
            case "BtnBuildPos":
                btn = btn_build;
                break;
            case "BtnFiefPos":
                btn = btn_fief;
                break;
            case "BtnActivity":
                btn = menuUpMediatorView.btn_004_vitality;
                break;
            case "BtnGeneral":
                btn = btn_m_general;
                break;
            case "BtnGem":
                btn = btn_gem;
                break;
            case "BtnInstancePos":
                btn = btn_instance;
                break;
            case "BtnEquip":
                btn = btn_equip;
                break;
            case "BtnTavern":
                btn = btn_tavern;
                break;
            case "BtnStrategics":
                btn = btn_strategics;
                break;
            case "BtnExpedition":
                btn = btn_expedition;
                break;
            case "BtnGuardPos":
                btn = btn_guard;
                break;
            case "BtnCountryWar":
                btn = btn_country_war;
                break;
            case "BtnFlagPos":
                btn = btn_flag;
                break;
        }

        if (btn != null)
        {

            // Plays once on the matched button, and the timer below destroys it after 1 s.
            GameObject eff = Singleton<EffectManager>.Ins.PlayUiEffect("gongnengtishi", btn.tf, btn.GetWidget(), 0f, false);
            if (eff != null)
            {
                TimerMgr.Ins.AddTimer(arg =>
                {
                    GameObject.Destroy(eff);
                }, 1f);
            }
        }
    }

    #region 用于放置功能开启引导指向位置的函数
    /// <summary>
    /// Positions come from AssistantMgr.GetGoPos for each button's transform.
    /// </summary>
    public Vector2 BtnWordPos { get { return AssistantMgr.Ins.GetGoPos(btn_world.tf); } }
    public Vector2 BtnBuildingPos { get { return AssistantMgr.Ins.GetGoPos(btn_building.tf); } }

    public Vector2 BtnBuildPos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_build.tf); }
    }

    public Vector2 BtnInstancePos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_instance.tf); }
    }

    public bool IsBtnTaskActive()
    {
        return btn_task.GetActive();
    }

    public Vector2 BtnTaskPos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_task.tf); }
    }

    public Vector3 BtnGuardPos
    {
        // Fixed position, converted to Vector3 with z = 0.
        get { return new Vector2(478, -57); }
    }

    public Vector3 BtnFiefPos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_fief.tf); }
    }

    public Vector3 BtnSacrifice
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_sacrifice.tf); }
    }

    public Vector3 BtnStrategics
    {
        // Adds 238 on y to the position AssistantMgr returns. The gem, equip and general
        // properties do the same.
        get { return AssistantMgr.Ins.GetGoPos(btn_strategics.tf) + new Vector2(0, 238); }
    }

    public Vector3 BtnEquip
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_equip.tf) + new Vector2(0, 238); }
    }

    public Vector2 BtnTavern
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_tavern.tf); }
    }

    public Vector2 BtnGem
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_gem.tf) + new Vector2(0, 238); }
    }

    public Vector2 BtnMGeneral
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_m_general.tf); }
    }

    public Vector2 BtnGeneral
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_general.tf) + new Vector2(0, 238); }
    }
    public Vector2 BtnExpedition
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_expedition.tf); }
    }

    public Vector2 BtnActivity
    {
        get { return AssistantMgr.Ins.GetGoPos(menuUpMediatorView.btn_004_vitality.tf); }
    }

    public Vector2 BtnCountryWar
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_country_war.tf); }
    }

    /// <summary>
    /// Points at the flag group's opener, not at btn_flag.
    /// </summary>
    public Vector2 BtnFlagPos { get { return AssistantMgr.Ins.GetGoPos(btn_m_flag.tf); } }
    #endregion

    #endregion


    #region CreateTips

    /// <summary>
    /// 助手提示开始显示，需要两组循环，为了区分开
    /// </summary>
    private void StartShowAssistantTips()
    {
        // Tip 116 by default, and 117 when the role is below the task open level. With no role,
        // 116 is used.
        int tipId = 116;
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        if (role != null)
        {
            int taskOpenLevel = Singleton<CurConfigManager>.Ins.TaskOpenPlayerLevel;
            if (role.level < taskOpenLevel)
            {
                tipId = 117;
            }
            else
            {
                tipId = 116;
            }
        }

        TipsConfigVo vo = ConfigManager.Ins.Get<TipsConfigVo>(tipId);

        if (vo == null)
        {
            LogUtil.LogError_sys("vo == null id " + tipId);
            return;
        }

        if (vo.txt == null)
        {
            LogUtil.LogError_sys("vo.txt == null id " + tipId);
            return;
        }
        string[] strArr = vo.txt;

        // One entry of the tip's text array is picked at random.
        string tipString = strArr[RandomUtil.RandomInt(strArr.Length)];
        // The string is handed to AssistantBubbleData, which is the data source for UpdateBubble
        // through the delegate subscribed in FirstOpen.
        AssistantBubbleData.Ins.UpdateBubble(tipString, true);
    }

    /// <summary>
    /// 刷新助手提示ui显示
    /// </summary>
    /// <param name="isStart">如果设置为真，气泡一开始则显示出来</param>
    private void RefreshAssistantBubbleTipShow(bool isStart)
    {
        // Shows the stored string, deletes it, then checks again after AssistantTipsSingle
        // seconds. Each queued string is shown in turn until the store is empty.
        if (AssistantBubbleData.Ins.GetBubbleStr() != null)//判断是否存储有信息
        {
            lbl_tips.SetActive(true);
            lbl_tips.Text = AssistantBubbleData.Ins.GetBubbleStr();
            AssistantBubbleData.Ins.DeleteBubble();
            TimerMgr.Ins.AddTimer(_arg => { RefreshAssistantBubbleTipShow(isStart); }
            , Singleton<CurConfigManager>.Ins.AssistantTipsSingle);
        }
        else
        {
            // With nothing stored the label hides, and the loop restarts from
            // StartShowAssistantTips only when isStart is true.
            HideAssistantBubbleTip(isStart);
        }
    }

    /// <summary>
    /// 更新助手提示显示
    /// </summary>
    /// <param name="isStart">If set to <c>true</c> is start.</param>
    public void UpdateBubble(bool isStart)
    {
        // While a bubble is showing, new requests wait; the running cycle picks them up on its
        // next timer check.
        if (lbl_tips.tf.gameObject.activeSelf != true)//为了区分，取消就限制提示状态
        {
            RefreshAssistantBubbleTipShow(isStart);
        }
    }
    #endregion


    #region 文印
    public void UpdateWheelDisc(int wheelDiscType)
    {
        // Category 1 lights the dot. It is hidden only when both categories are clear, so a
        // category 0 dot is left alone.
        if (GrainPrintingData.Ins.HasRedPoint(1))
        {
            sp_grainPrint_redPoint.SetActive(true);
        }
        else if (!GrainPrintingData.Ins.HasRedPoint(1) && !GrainPrintingData.Ins.HasRedPoint(0))
        {
            sp_grainPrint_redPoint.SetActive(false);
        }
    }

    public void UpdateGrainPrints(int grainPrintId)
    {
        // Mirror of UpdateWheelDisc, lit from category 0.
        if (GrainPrintingData.Ins.HasRedPoint(0))
        {
            sp_grainPrint_redPoint.SetActive(true);
        }
        else if (!GrainPrintingData.Ins.HasRedPoint(1) && !GrainPrintingData.Ins.HasRedPoint(0))
        {
            sp_grainPrint_redPoint.SetActive(false);
        }
    }
    #endregion

    #region 助手提示


    /// <summary>
    /// 隐藏助手提示，如果参数为真，关闭提示一小段时间后，提示又会立即显示，形成一个循环
    /// </summary>
    private void HideAssistantBubbleTip(bool isStart)
    {
        lbl_tips.SetActive(false);
        if (isStart == true)
        {
            // After AssistantTipsInterval a new random tip starts, so bubbles repeat for as long
            // as isStart stays true.
            TimerMgr.Ins.AddTimer(_arg => { StartShowAssistantTips(); }
            , Singleton<CurConfigManager>.Ins.AssistantTipsInterval);
        }
    }
    #endregion


    #region 军旗提示
    void InitFlagTip()
    {
        // Cleared first so a repeated FirstOpen does not add duplicate keys.
        dicFlagTipItem.Clear();

        grid_flag_tip.ClearItem();

        ComponentFlagTipItem first = grid_flag_tip.AddItem<ComponentFlagTipItem>();
        // Items are keyed by flag id. The grid order puts 704 before 705.
        dicFlagTipItem.Add(704, first);
        ComponentFlagTipItem second = grid_flag_tip.AddItem<ComponentFlagTipItem>();
        dicFlagTipItem.Add(705, second);

        sp_flag_tips.SetActive(false);
        grid_flag_tip.Reposition();
    }

    void RefreshFlagTip()
    {
        // A missing flag shows its item in the not-open style.
        FlagVo vo = FlagData.Ins.GetFlagVo(704);
        if (vo == null)
        {
            int flag_id = 704;
            if (dicFlagTipItem.ContainsKey(flag_id))
            {
                dicFlagTipItem[flag_id].RefreshUI(flag_id);
                dicFlagTipItem[flag_id].lbl_name.SetActive(false);
                dicFlagTipItem[flag_id].lbl_unopen.SetActive(true);
            }
        }


        FlagVo vo1 = FlagData.Ins.GetFlagVo(705);
        if (vo1 == null)
        {
            int flag_id = 705;
            if (dicFlagTipItem.ContainsKey(flag_id))
            {
                dicFlagTipItem[flag_id].RefreshUI(flag_id);
                dicFlagTipItem[flag_id].lbl_name.SetActive(false);
                dicFlagTipItem[flag_id].lbl_unopen.SetActive(true);
            }
        }

        if (vo != null && vo.messageVo != null)
        {
            int flag_id = vo.flagId;
            if (dicFlagTipItem.ContainsKey(flag_id))
            {
                if (vo.messageVo.isOpen)
                {
                    dicFlagTipItem[flag_id].RefreshUI(flag_id);
                    // Example: dayexp 30 plus accumulateNum 10 gives 40. With a third strengthen
                    // parameter of 80, the bar is 0.5 and the text reads "40/80".
                    int Streng_up = vo.configVo.Streng_paramList[2];
                    int dayexp = vo.messageVo.dayexp + vo.accumulateNum;
                    float progress = (float)dayexp / Streng_up;
                    dicFlagTipItem[flag_id].reward_hp.SetValue(progress);
                    dicFlagTipItem[flag_id].lbl_progress.Text = dayexp + "/" + Streng_up;
                    dicFlagTipItem[flag_id].lbl_name.SetActive(true);
                    dicFlagTipItem[flag_id].lbl_unopen.SetActive(false);
                }
                else
                {
                    dicFlagTipItem[flag_id].RefreshUI(flag_id);
                    dicFlagTipItem[flag_id].lbl_name.SetActive(false);
                    dicFlagTipItem[flag_id].lbl_unopen.SetActive(true);
                }
                // The grid is repacked after each update, because toggling labels may change item
                // size.
                grid_flag_tip.Reposition();
            }
        }
        if (vo1 != null && vo1.messageVo != null)
        {
            int flag_id = vo1.flagId;
            if (dicFlagTipItem.ContainsKey(flag_id))
            {
                if (vo1.messageVo.isOpen)
                {
                    dicFlagTipItem[flag_id].RefreshUI(flag_id);
                    int Streng_up = vo1.configVo.Streng_paramList[2];
                    int dayexp = vo1.messageVo.dayexp + vo1.accumulateNum;
                    float progress = (float)dayexp / Streng_up;
                    dicFlagTipItem[flag_id].reward_hp.SetValue(progress);
                    dicFlagTipItem[flag_id].lbl_progress.Text = dayexp + "/" + Streng_up;
                    dicFlagTipItem[flag_id].lbl_name.SetActive(true);
                    dicFlagTipItem[flag_id].lbl_unopen.SetActive(false);
                }
                else
                {
                    dicFlagTipItem[flag_id].RefreshUI(flag_id);
                    dicFlagTipItem[flag_id].lbl_name.SetActive(false);
                    dicFlagTipItem[flag_id].lbl_unopen.SetActive(true);
                }
                grid_flag_tip.Reposition();
            }
        }
    }

    public void StartFlagTipShow()
    {
        // Returns until Init has bound the tip sprite.
        if (!isInit)
        {
            return;
        }

        FlagVo firstTipsVo = FlagData.Ins.GetFlagVo(704);
        FlagVo secondTipsVo = FlagData.Ins.GetFlagVo(705);

        // The tip stays hidden when both flags are missing, when both exist and are closed, or
        // when both are open with daily experience at or above their cap.
        if (firstTipsVo == null && secondTipsVo == null)
        {
            sp_flag_tips.SetActive(false);
            return;
        }
        else if (firstTipsVo != null && firstTipsVo.messageVo != null && !firstTipsVo.messageVo.isOpen && secondTipsVo != null && secondTipsVo.messageVo != null && !secondTipsVo.messageVo.isOpen)
        {
            sp_flag_tips.SetActive(false);
            return;
        }
        else if (firstTipsVo != null && firstTipsVo.messageVo != null && firstTipsVo.messageVo.isOpen && secondTipsVo != null && secondTipsVo.messageVo != null && secondTipsVo.messageVo.isOpen)
        {
            int firstTipsMaxEx = firstTipsVo.configVo.Streng_paramList[2];
            int firstTipsCurEx = firstTipsVo.messageVo.dayexp + firstTipsVo.accumulateNum;

            int secondTipsMaxEx = secondTipsVo.configVo.Streng_paramList[2];
            int secondTipsCurEx = secondTipsVo.messageVo.dayexp + secondTipsVo.accumulateNum;

            if (firstTipsCurEx >= firstTipsMaxEx && secondTipsCurEx >= secondTipsMaxEx)
            {
                sp_flag_tips.SetActive(false);
                return;
            }
        }
        // In every other case the tip is shown and the isFirstFlagTipShow flag on FlagData is set.
        FlagData.Ins.isFirstFlagTipShow = true;
        sp_flag_tips.SetActive(true);
        // Shown for FlagTipsKeepInterval, then hidden for FlagTipsHideInterval, then rechecked.
        // The chain ends only when a hide condition above returns early.
        TimerMgr.Ins.AddTimer(arg =>
        {
            sp_flag_tips.SetActive(false);
            TimerMgr.Ins.AddTimer(_arg =>
            {
                StartFlagTipShow();
            }, Singleton<CurConfigManager>.Ins.FlagTipsHideInterval);
        }, Singleton<CurConfigManager>.Ins.FlagTipsKeepInterval);
    }
    #endregion

    /// <summary>
    /// 控制底部按钮移动
    /// </summary>
    /// <param name="isHide">If set to <c>true</c> is hide.</param>
    public void ControlEdgeMove(bool isHide)
    {
        if (isHide)
        {
            // When hiding, each element starts its 0.5 s tween toward its off-screen target but is
            // deactivated at once, so the move is not seen.
            Singleton<DoTweenUtil>.Ins.DOLocalMove(go_menu_right.tf, go_menu_right.tf.localPosition, new Vector3(830f, 40f, 0f), 0.5f);
            go_menu_right.SetActive(false);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(btn_switch.tf, btn_switch.tf.localPosition, new Vector3(578f, -580f, 0f), 0.5f);
            btn_switch.SetActive(false);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(menuUpMediatorView.btn_switch_top.tf, menuUpMediatorView.btn_switch_top.tf.localPosition, new Vector3(428f, 580f, 0f), 0.5f);
            menuUpMediatorView.btn_switch_top.SetActive(false);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(btn_city_event.tf, btn_city_event.tf.localPosition, new Vector3(452f, 580f, 0f), 0.5f);
            btn_city_event.SetActive(false);
        }
        else
        {
            // When showing, elements are activated as their tweens start, so they visibly slide
            // back. btn_city_event is then set again by CheckMainCityEventBtnOpen on the next
            // Update call.
            Singleton<DoTweenUtil>.Ins.DOLocalMove(go_menu_right.tf, go_menu_right.tf.localPosition, new Vector3(576f, 40f, 0f), 0.5f);
            go_menu_right.SetActive(true);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(btn_switch.tf, btn_switch.tf.localPosition, new Vector3(578f, -301f, 0f), 0.5f);
            btn_switch.SetActive(true);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(menuUpMediatorView.btn_switch_top.tf, menuUpMediatorView.btn_switch_top.tf.localPosition, new Vector3(428f, 261f, 0f), 0.5f);
            menuUpMediatorView.btn_switch_top.SetActive(true);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(btn_city_event.tf, btn_city_event.tf.localPosition, new Vector3(452f, 178f, 0f), 0.5f);
            btn_city_event.SetActive(true);
        }
    }

}
