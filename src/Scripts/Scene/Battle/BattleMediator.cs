/*
 * Runs the battle screen: it shows the parts that suit the current scene type and state, the team
 * of generals to deploy, tactics gated by anger, wall health, battle flags, timed hints, queued
 * item pickups and a small map. Other battle code pushes changes through the public methods. Most
 * of these return early unless the panel is built, and often open, or unless the given sceneId is
 * the current scene. Open resets transient state, redraws and subscribes to flag events; Close
 * unsubscribes. Update ticks countdowns and the pickup queue each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 城池战斗界面: 部署武将, 自动部署, 助战, 战法, 城墙血量, 攻城排行, 战斗道具, 小地图,
/// 战场提示 (断路、撤退、怪物刷新、散谣、闪电战), 掉落飘字, 国战部分, 副本关卡
/// </summary>
public class BattleMediator : BaseMediator
{
    /// <summary>
    /// Number of tactic buttons. The button at index i sends tactic id i + 1.
    /// </summary>
    private const int TACTICS_COUNT = 5;
    /// <summary>
    /// Seconds a pickup row lives before UpdateShowItem removes it.
    /// </summary>
    private const float SHOW_ITEM_LIFE_TIME = 1.5f;
    /// <summary>
    /// Seconds the boom and lightning effects stay visible once shown.
    /// </summary>
    private const float EFFECT_SHOW_TIME = 1.5f;
    /// <summary>
    /// Returned by StopSY as the index meaning no rumour message.
    /// </summary>
    private const int SY_NONE = 99;

    /// <summary>
    /// 攻城积分排行 (宝箱)
    /// </summary>
    public HitCityWallRank hitCityWallRank = new HitCityWallRank();
    /// <summary>
    /// 战斗道具栏
    /// </summary>
    public BattleItemView battleItemView = new BattleItemView();
    /// <summary>
    /// 国战
    /// </summary>
    public CountryWarBattleView countryWarBattleView = new CountryWarBattleView();

    #region Widget
    private CButton btn_exit;
    private CGameObject go_town;
    private CGameObject go_instance;
    private CGameObject go_wait;
    private CLabel lbl_wait;
    private CGrid grid_team;
    private CButton btn_auto_dispatch;
    private CSprite sp_auto_dispatch_on;
    private CButton btn_helper;
    private CLabel lbl_dispatch_tip;
    private CProgressBar pb_anger;
    private CLabel lbl_anger;
    private CButton btn_tactics_1;
    private CButton btn_tactics_2;
    private CButton btn_tactics_3;
    private CButton btn_tactics_4;
    private CButton btn_tactics_5;
    private CProgressBar pb_wall_hp;
    private CLabel lbl_wall_hp;
    private CLabel lbl_guard_num;
    private CLabel lbl_max_num;
    private CButton btn_exp;
    private CButton btn_mil;
    private CGameObject go_exp_flag;
    private CLabel lbl_exp_flag_time;
    private CGameObject go_mil_flag;
    private CLabel lbl_mil_flag_time;
    private CButton btn_battlefield;
    private CGameObject go_wall_huds;
    private CGameObject go_atk_wall_huds;
    private CGameObject go_def_wall_huds;
    private CGameObject go_show_item_left;
    private CGameObject go_show_item_middle;
    private CGameObject go_show_item_right;
    private CGameObject go_boom_effect;
    private CGameObject go_light_effect;
    private CGameObject go_cut_road;
    private CGameObject go_cut_road_tip;
    private CGameObject go_role_leave;
    private CLabel lbl_role_leave_time;
    private CGameObject go_monster_refresh;
    private CLabel lbl_monster_refresh_time;
    private CGameObject go_monster_tactics;
    private CLabel lbl_monster_tactics_time;
    private CGameObject go_sy;
    private CButton btn_defender_spe;
    private CLabel lbl_spe_monster_num;
    private CLabel lbl_game_level;
    private CLabel lbl_remain_monster;
    private CGameObject go_three_kindoms_tip;
    private CTexture tx_small_map;
    private CGameObject go_small_map;
    private CSprite sp_small_map_view;
    #endregion

    /// <summary>
    /// Team views in grid order; clicks and command values are matched back to a general through
    /// this list.
    /// </summary>
    private List<ComponentBattleGeneralView> teamViewList = new List<ComponentBattleGeneralView>();
    /// <summary>
    /// General types already deployed in this battle. UpdateBattleTeam reads it, so their buttons
    /// stay disabled even after the grid is rebuilt. ResetState clears it on Open.
    /// </summary>
    private List<int> dispatchedGeneralList = new List<int>();
    private CButton[] tacticsBtnArr = new CButton[TACTICS_COUNT];
    /// <summary>
    /// Records which of the three wall hud parents each hud view went into, so RemoveHudView
    /// removes it from the right one.
    /// </summary>
    private Dictionary<ComponentHudView, CGameObject> dicHud_Parent = new Dictionary<ComponentHudView, CGameObject>();
    /// <summary>
    /// Small-map sprite of each role's military flag. UpdateBattleMilitalyFlag removes a role's old
    /// sprite before adding a new one, so there is one entry per role.
    /// </summary>
    private Dictionary<long, ComponentFlagSpriteView> dicRoleId_FlagSprite = new Dictionary<long, ComponentFlagSpriteView>();

    /// <summary>
    /// One queued pickup: the server message, the column that shows it, and the delay before the
    /// next queued pickup may appear.
    /// </summary>
    private class ShowItemVo
    {
        public ShowItemMessageVo messageVo;
        public ShowItemViewType viewType;
        public float interval;
    }
    private Queue<ShowItemVo> showItemQueue = new Queue<ShowItemVo>();
    /// <summary>
    /// Countdown to the next pickup. It keeps falling below zero while the queue is empty, so a
    /// newly queued pickup appears on the next Update.
    /// </summary>
    private float showItemTime = 0f;
    private List<ComponentShowItemView> showItemViewList = new List<ComponentShowItemView>();
    private Dictionary<ComponentShowItemView, CGameObject> dicShowItem_Parent = new Dictionary<ComponentShowItemView, CGameObject>();

    /// <summary>
    /// Client-side countdowns in seconds. A value of zero or less means inactive, and Update then
    /// skips it.
    /// </summary>
    private float dispatchTipTime = 0f;
    private float roleLeaveTime = 0f;
    private float boomEffectTime = 0f;
    private float lightEffectTime = 0f;
    /// <summary>
    /// Server-time deadlines, with DateTime.MinValue meaning none. UpdateEndTime hides the matching
    /// widget once the deadline passes.
    /// </summary>
    private DateTime monsterRefreshEndTime = DateTime.MinValue;
    private DateTime monsterTacticsEndTime = DateTime.MinValue;
    private DateTime expFlagEndTime = DateTime.MinValue;
    private DateTime milFlagEndTime = DateTime.MinValue;
    /// <summary>
    /// Design size of the UI root, not the pixel screen size; used to convert between screen, map
    /// and small-map coordinates.
    /// </summary>
    private Vector2 viewSize;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/battle/panel_battle");
    }

    protected override void GetCom()
    {
        btn_exit = panel.GetCom("(Button)btn_exit") as CButton;
        go_town = panel.GetCom("(GameObject)go_town");
        go_instance = panel.GetCom("(GameObject)go_instance");
        go_wait = panel.GetCom("(GameObject)go_wait");
        lbl_wait = panel.GetCom("(Label)lbl_wait") as CLabel;
        grid_team = panel.GetCom("(Grid)grid_team") as CGrid;
        btn_auto_dispatch = panel.GetCom("(Button)btn_auto_dispatch") as CButton;
        sp_auto_dispatch_on = panel.GetCom("(Sprite)sp_auto_dispatch_on") as CSprite;
        btn_helper = panel.GetCom("(Button)btn_helper") as CButton;
        lbl_dispatch_tip = panel.GetCom("(Label)lbl_dispatch_tip") as CLabel;
        pb_anger = panel.GetCom("(ProgressBar)pb_anger") as CProgressBar;
        lbl_anger = panel.GetCom("(Label)lbl_anger") as CLabel;
        btn_tactics_1 = panel.GetCom("(Button)btn_tactics_1") as CButton;
        btn_tactics_2 = panel.GetCom("(Button)btn_tactics_2") as CButton;
        btn_tactics_3 = panel.GetCom("(Button)btn_tactics_3") as CButton;
        btn_tactics_4 = panel.GetCom("(Button)btn_tactics_4") as CButton;
        btn_tactics_5 = panel.GetCom("(Button)btn_tactics_5") as CButton;
        pb_wall_hp = panel.GetCom("(ProgressBar)pb_wall_hp") as CProgressBar;
        lbl_wall_hp = panel.GetCom("(Label)lbl_wall_hp") as CLabel;
        lbl_guard_num = panel.GetCom("(Label)lbl_guard_num") as CLabel;
        lbl_max_num = panel.GetCom("(Label)lbl_max_num") as CLabel;
        btn_exp = panel.GetCom("(Button)btn_exp") as CButton;
        btn_mil = panel.GetCom("(Button)btn_mil") as CButton;
        go_exp_flag = panel.GetCom("(GameObject)go_exp_flag");
        lbl_exp_flag_time = panel.GetCom("(Label)lbl_exp_flag_time") as CLabel;
        go_mil_flag = panel.GetCom("(GameObject)go_mil_flag");
        lbl_mil_flag_time = panel.GetCom("(Label)lbl_mil_flag_time") as CLabel;
        btn_battlefield = panel.GetCom("(Button)btn_battlefield") as CButton;
        go_wall_huds = panel.GetCom("(GameObject)go_wall_huds");
        go_atk_wall_huds = panel.GetCom("(GameObject)go_atk_wall_huds");
        go_def_wall_huds = panel.GetCom("(GameObject)go_def_wall_huds");
        go_show_item_left = panel.GetCom("(GameObject)go_show_item_left");
        go_show_item_middle = panel.GetCom("(GameObject)go_show_item_middle");
        go_show_item_right = panel.GetCom("(GameObject)go_show_item_right");
        go_boom_effect = panel.GetCom("(GameObject)go_boom_effect");
        go_light_effect = panel.GetCom("(GameObject)go_light_effect");
        go_cut_road = panel.GetCom("(GameObject)go_cut_road");
        go_cut_road_tip = panel.GetCom("(GameObject)go_cut_road_tip");
        go_role_leave = panel.GetCom("(GameObject)go_role_leave");
        lbl_role_leave_time = panel.GetCom("(Label)lbl_role_leave_time") as CLabel;
        go_monster_refresh = panel.GetCom("(GameObject)go_monster_refresh");
        lbl_monster_refresh_time = panel.GetCom("(Label)lbl_monster_refresh_time") as CLabel;
        go_monster_tactics = panel.GetCom("(GameObject)go_monster_tactics");
        lbl_monster_tactics_time = panel.GetCom("(Label)lbl_monster_tactics_time") as CLabel;
        go_sy = panel.GetCom("(GameObject)go_sy");
        btn_defender_spe = panel.GetCom("(Button)btn_defender_spe") as CButton;
        lbl_spe_monster_num = panel.GetCom("(Label)lbl_spe_monster_num") as CLabel;
        lbl_game_level = panel.GetCom("(Label)lbl_game_level") as CLabel;
        lbl_remain_monster = panel.GetCom("(Label)lbl_remain_monster") as CLabel;
        go_three_kindoms_tip = panel.GetCom("(GameObject)go_three_kindoms_tip");
        tx_small_map = panel.GetCom("(Texture)tx_small_map") as CTexture;
        go_small_map = panel.GetCom("(GameObject)go_small_map");
        sp_small_map_view = panel.GetCom("(Sprite)sp_small_map_view") as CSprite;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.BattleMediator);
        SetMaskActive(false);

        // The sub-views bind to the same panel and need GetCom to have run first.
        hitCityWallRank.Init(panel);
        battleItemView.Init(panel);
        countryWarBattleView.Init(panel);

        // The order in this array fixes the tactic id each button sends.
        tacticsBtnArr[0] = btn_tactics_1;
        tacticsBtnArr[1] = btn_tactics_2;
        tacticsBtnArr[2] = btn_tactics_3;
        tacticsBtnArr[3] = btn_tactics_4;
        tacticsBtnArr[4] = btn_tactics_5;
        foreach (CButton btn in tacticsBtnArr)
        {
            btn.SetClickDelegate(TacticsBtnClick);
        }

        btn_exit.SetClickDelegate(ExitBtnClick);
        btn_auto_dispatch.SetClickDelegate(AutoDispatchBtnClick);
        btn_helper.SetClickDelegate(HelperBtnClick);
        btn_exp.SetClickDelegate(ExpBtnClick);
        btn_mil.SetClickDelegate(MilBtnClick);
        btn_battlefield.SetClickDelegate(BattlefieldBtnClick);

        viewSize.x = UIRootManager.Ins.uiRoot.manualWidth;
        viewSize.y = UIRootManager.Ins.uiRoot.manualHeight;
    }

    protected override void FirstOpen()
    {
        hitCityWallRank.FirstOpen();
        battleItemView.FirstOpen();
        countryWarBattleView.FirstOpen();
    }

    public override void Open()
    {
        base.Open();

        // State is reset first so that countdowns and deployed generals from a previous battle do
        // not leak into the redraw below.
        ResetState();
        UpdateBattleTeam();
        UpdateAutoDispatch();
        // Starts at 0/0, which shows an empty bar and disables all five tactics until the first
        // real anger update.
        FightRoleAnger(BattleMgr.Ins.curSceneId, 0, 0);
        ShowUIByBattleType();
        RefreshThreeKindomsWarStartTip(BattleMgr.Ins.curSceneType == ESceneType.threeKindomsWar);
        GuideStepProcess();

        // Removing before adding keeps a second Open from doubling the handlers.
        BattleFlagData.Ins.updateExpFlagDelegate -= UpdateExpFlag;
        BattleFlagData.Ins.updateExpFlagDelegate += UpdateExpFlag;
        BattleFlagData.Ins.updateMilitalyFlagDelegate -= UpdateMilitalyFlag;
        BattleFlagData.Ins.updateMilitalyFlagDelegate += UpdateMilitalyFlag;
        BattleFlagData.Ins.updateBattleMilitalyFlagDelegate -= UpdateBattleMilitalyFlag;
        BattleFlagData.Ins.updateBattleMilitalyFlagDelegate += UpdateBattleMilitalyFlag;
        // Called directly once so that flags already in use show without waiting for an event.
        UpdateExpFlag(BattleMgr.Ins.curSceneId);
        UpdateMilitalyFlag(BattleMgr.Ins.curSceneId);

        //模拟模式: 无服务器, 战场上的武将由测试面板放出
        if (Game.Ins.isSim)
        {
            // Lays out the walls locally for simulation mode.
            Battlefield.Ins.InitWallSim();
            MediatorManager.Ins.GetBaseMediator<TestMediator>().Open();
        }
    }

    public override void Close(CButton source = null)
    {
        // Matches the three subscriptions made in Open, so a closed window gets no flag events.
        BattleFlagData.Ins.updateExpFlagDelegate -= UpdateExpFlag;
        BattleFlagData.Ins.updateMilitalyFlagDelegate -= UpdateMilitalyFlag;
        BattleFlagData.Ins.updateBattleMilitalyFlagDelegate -= UpdateBattleMilitalyFlag;
        base.Close(source);
    }

    /// <summary>
    /// Clears per-battle transient state. The exp and military flag deadlines are not reset here
    /// because Open recomputes them right after through UpdateExpFlag and UpdateMilitalyFlag.
    /// </summary>
    private void ResetState()
    {
        dispatchedGeneralList.Clear();
        showItemQueue.Clear();
        showItemTime = 0f;
        dispatchTipTime = 0f;
        roleLeaveTime = 0f;
        boomEffectTime = 0f;
        lightEffectTime = 0f;
        monsterRefreshEndTime = DateTime.MinValue;
        monsterTacticsEndTime = DateTime.MinValue;

        lbl_dispatch_tip.SetActive(false);
        go_role_leave.SetActive(false);
        go_boom_effect.SetActive(false);
        go_light_effect.SetActive(false);
        go_cut_road.SetActive(false);
        go_cut_road_tip.SetActive(false);
        go_monster_refresh.SetActive(false);
        go_monster_tactics.SetActive(false);
        go_sy.SetActive(false);
        btn_defender_spe.SetActive(false);
        go_three_kindoms_tip.SetActive(false);
        go_exp_flag.SetActive(false);
        go_mil_flag.SetActive(false);
    }

    public override void Update(float deltaTime)
    {
        // Nothing ticks before the panel is built or while it is closed. The float countdowns
        // therefore pause while the window is hidden; the server-time deadlines keep running.
        if (!isInit || isNoOpen)
        {
            return;
        }

        battleItemView.Update(deltaTime);
        countryWarBattleView.Update(deltaTime);
        UpdateShowItem(deltaTime);

        // Example: 2.3 s ticked by 0.5 gives 1.8, which is truncated to 1 for display. Once the
        // value reaches 0 or below, the label hides and this block stops running.
        if (dispatchTipTime > 0f)
        {
            dispatchTipTime -= deltaTime;
            lbl_dispatch_tip.Text = GameUtil.GetTimeStringFilterHour((int)Mathf.Max(dispatchTipTime, 0f));
            lbl_dispatch_tip.SetActive(dispatchTipTime > 0f);
        }
        if (roleLeaveTime > 0f)
        {
            roleLeaveTime -= deltaTime;
            lbl_role_leave_time.Text = GameUtil.GetTimeStringFilterHour((int)Mathf.Max(roleLeaveTime, 0f));
            go_role_leave.SetActive(roleLeaveTime > 0f);
        }
        // The boom and lightning effects only hide on expiry; their labels are not updated.
        if (boomEffectTime > 0f)
        {
            boomEffectTime -= deltaTime;
            go_boom_effect.SetActive(boomEffectTime > 0f);
        }
        if (lightEffectTime > 0f)
        {
            lightEffectTime -= deltaTime;
            go_light_effect.SetActive(lightEffectTime > 0f);
        }
        // Ticks the monster refresh and monster tactic hints and both flag timers against server
        // time.
        UpdateEndTime(go_monster_refresh, lbl_monster_refresh_time, monsterRefreshEndTime);
        UpdateEndTime(go_monster_tactics, lbl_monster_tactics_time, monsterTacticsEndTime);
        UpdateEndTime(go_exp_flag, lbl_exp_flag_time, expFlagEndTime);
        UpdateEndTime(go_mil_flag, lbl_mil_flag_time, milFlagEndTime);
    }

    /// <summary>
    /// Hidden widgets are skipped, so callers must SetActive to start a countdown. Seconds are
    /// truncated: 1.9 s left shows as 1, and 0.9 s becomes 0 and hides the widget.
    /// </summary>
    private void UpdateEndTime(CGameObject go, CLabel lbl, DateTime endTime)
    {
        if (!go.GetActive())
        {
            return;
        }
        int seconds = (int)(endTime - Game.Ins.serverTime).TotalSeconds;
        if (seconds <= 0)
        {
            go.SetActive(false);
        }
        else
        {
            lbl.Text = GameUtil.GetTimeStringFilterHour(seconds);
        }
    }

    #region 界面
    /// <summary>
    /// 按当前战场类型与状态显示对应部分
    /// </summary>
    public void ShowUIByBattleType()
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        // In country war the town part is hidden and the country war view takes its place, even in
        // a town scene.
        bool isCountryWar = BattleMgr.Ins.curCityWarType == ECityWarType.CountryWar;
        bool isTown = BattleMgr.Ins.curSceneType == ESceneType.town;

        go_town.SetActive(isTown && !isCountryWar);
        countryWarBattleView.SetActive(isCountryWar);
        // The instance part shows for any scene type other than town or none.
        go_instance.SetActive(!isTown && BattleMgr.Ins.curSceneType != ESceneType.none);

        //1等待布阵 2战斗中 3结束
        bool isWait = isTown && BattleMgr.Ins.curSceneState == 1;
        // Only a town in state 1 shows the wait countdown; Update does not tick it, so it changes
        // only when this method runs again.
        go_wait.SetActive(isWait);
        if (isWait)
        {
            lbl_wait.Text = GameUtil.GetTimeStringFilterHour(BattleMgr.Ins.curSceneWaits);
        }
        // The team grid shows while fighting in a town, and at any state outside a town. A town
        // waiting in state 1 hides it.
        grid_team.SetActive(BattleMgr.Ins.curSceneState == 2 || !isTown);
    }

    /// <summary>
    /// 引导中不能离开战场和自动部署
    /// </summary>
    public void GuideStepProcess()
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        bool guideComplete = GuideMgr.Ins.IsGuideComplete();
        // Both buttons share the guide state, so they appear together once the guide is complete.
        btn_exit.SetActive(guideComplete);
        btn_auto_dispatch.SetActive(guideComplete);
    }

    /// <summary>
    /// Drops the lookup tables for huds, flag sprites and pickups, then closes. The clean-up that
    /// needs the built panel runs only when isInit is set.
    /// </summary>
    public void ExitBattle()
    {
        dicHud_Parent.Clear();
        dicRoleId_FlagSprite.Clear();
        dicShowItem_Parent.Clear();
        showItemViewList.Clear();
        if (isInit)
        {
            go_small_map.ClearItem();
            battleItemView.Close();
        }
        Close();
    }

    /// <summary>
    /// Screen position of the exp flag button as computed by AssistantMgr from its transform.
    /// </summary>
    public Vector2 BtnExpPos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_exp.tf); }
    }

    public Vector2 BtnMilPos
    {
        get { return AssistantMgr.Ins.GetGoPos(btn_mil.tf); }
    }
    #endregion

    #region 部署
    /// <summary>
    /// 出战队伍的武将
    /// </summary>
    public void UpdateBattleTeam()
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        grid_team.ClearItem();
        teamViewList.Clear();
        //引导战斗: 空位补上引导配置的武将
        int[] team = GuideMgr.Ins.GetGuideGeneralTeam(GeneralData.Ins.GetTeam());
        // A null team leaves the grid empty.
        if (team != null)
        {
            foreach (int generalType in team)
            {
                ComponentBattleGeneralView view = grid_team.AddItem<ComponentBattleGeneralView>();
                view.generalType = generalType;
                view.UpdateInfo();
                view.btn_battle_army.SetClickDelegate(GeneralBtnClick);
                // Empty slots (type 0) and generals already deployed are disabled.
                view.btn_battle_army.SetEnable(generalType != 0 && !dispatchedGeneralList.Contains(generalType));
                teamViewList.Add(view);
            }
        }
        grid_team.Reposition();
    }

    private void GeneralBtnClick(CButton source)
    {
        foreach (ComponentBattleGeneralView view in teamViewList)
        {
            if (view.btn_battle_army == source)
            {
                // Checked again on click, so an empty slot or a deployed general sends no request.
                if (view.generalType != 0 && !dispatchedGeneralList.Contains(view.generalType))
                {
                    // Only a request; the button is disabled when PlayerDispatchSuccess runs.
                    BattleData.Ins.SendPlayerDispatchReq(view.generalType);
                }
                break;
            }
        }
    }

    /// <summary>
    /// 武将部署成功: 不能再部署
    /// </summary>
    public void PlayerDispatchSuccess(int generalType)
    {
        // Duplicates are skipped, so the list holds each type once. Every slot with this type is
        // then disabled.
        if (!dispatchedGeneralList.Contains(generalType))
        {
            dispatchedGeneralList.Add(generalType);
        }
        foreach (ComponentBattleGeneralView view in teamViewList)
        {
            if (view.generalType == generalType)
            {
                view.btn_battle_army.SetEnable(false);
            }
        }
    }

    /// <summary>
    /// 距可以部署的剩余秒数
    /// </summary>
    public void PlayerDispatchTip(int lastTime)
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        // Update counts this down each frame and hides the label when it reaches zero.
        dispatchTipTime = lastTime;
        lbl_dispatch_tip.SetActive(lastTime > 0);
    }

    public void UpdateAutoDispatch()
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        sp_auto_dispatch_on.SetActive(BattleMgr.Ins.IsAutoDispatch);
    }

    /// <summary>
    /// Sends the opposite of the current setting, 1 when auto deploy is on and 0 when it is off.
    /// The on icon changes only when UpdateAutoDispatch runs.
    /// </summary>
    private void AutoDispatchBtnClick(CButton source)
    {
        //0开启 1关闭
        BattleData.Ins.SendPlayerAutoDispatch(BattleMgr.Ins.IsAutoDispatch ? 1 : 0);
    }

    private void HelperBtnClick(CButton source)
    {
        BattleData.Ins.SendPlayerFightHelper();
    }

    /// <summary>
    /// 各武将的指挥值
    /// </summary>
    public void FightGeneralsCommander(int sceneId, List<int> generalTypes, List<int> generalCommands)
    {
        if (!isInit || sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        // The two lists are paired by index, stopping at the shorter one. For example, types [101,
        // 102] with commands [30] set only 101 to 30. A type that sits in several slots updates
        // each of them.
        for (int i = 0; i < generalTypes.Count && i < generalCommands.Count; i++)
        {
            foreach (ComponentBattleGeneralView view in teamViewList)
            {
                if (view.generalType == generalTypes[i])
                {
                    view.lbl_battle_army_num.Text = generalCommands[i].ToString();
                }
            }
        }
    }
    #endregion

    #region 战法
    /// <summary>
    /// 怒气: 满足所需才能使用战法
    /// </summary>
    public void FightRoleAnger(int sceneId, int anger, int needAnger)
    {
        if (!isInit || sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        // Example: anger 30 of 50 fills 0.6, and 70 of 50 is clamped to 1. A needAnger of 0 gives
        // an empty bar and disabled tactics.
        pb_anger.SetValue(needAnger > 0 ? Mathf.Clamp01((float)anger / needAnger) : 0f);
        lbl_anger.Text = anger + "/" + needAnger;
        bool canUse = needAnger > 0 && anger >= needAnger;
        // All five tactic buttons share one enabled state.
        foreach (CButton btn in tacticsBtnArr)
        {
            btn.SetEnable(canUse);
        }
    }

    private void TacticsBtnClick(CButton source)
    {
        //1破釜沉舟 2必要关头 3攻城略地 4未雨绸缪 5抵死突围
        for (int i = 0; i < tacticsBtnArr.Length; i++)
        {
            if (tacticsBtnArr[i] == source)
            {
                // Maps indices 0..4 to tactic ids 1..5.
                BattleData.Ins.SendPlayerTacticsReq(i + 1);
                break;
            }
        }
    }
    #endregion

    #region 城墙
    public void InitMaxNum()
    {
        if (!isInit)
        {
            return;
        }
        // Filled from BattleMgr; nothing else in this class updates it.
        lbl_max_num.Text = BattleMgr.Ins.curTownSelfMaxNum.ToString();
    }

    /// <summary>
    /// 当前战场己方人数
    /// </summary>
    public void InitCurGuardNum()
    {
        if (!isInit)
        {
            return;
        }
        // Counts the fight roles in the current scene that are on the player's battle camp.
        EGroupCamp camp = BattleData.Ins.GetPlayerBattleCamp();
        int num = 0;
        foreach (FightRoleMessageVo vo in BattleData.Ins.GetCurSceneFightRoleList())
        {
            if (vo.eGroupCamp == camp)
            {
                num++;
            }
        }
        lbl_guard_num.Text = num.ToString();
    }

    public void RefreshWallHpUI()
    {
        // Nothing changes while there is no defending wall.
        if (!isInit || BattleMgr.Ins.defCityWall == null)
        {
            return;
        }
        BoundAttribute hp = BattleMgr.Ins.defCityWall.attributeGroup.GetBoundAttribute(ECreatureAttributeType.HEALTH);
        ShowWallHp(hp.Attribute, hp.Max);
    }

    public void UpdateWallHp(int beforeHp, int afterHp)
    {
        if (!isInit)
        {
            return;
        }
        // The after-value is shown. The maximum comes from the wall's health attribute, or is 0
        // without a wall, which gives an empty bar.
        int max = BattleMgr.Ins.defCityWall == null ? 0 : BattleMgr.Ins.defCityWall.attributeGroup.GetBoundAttribute(ECreatureAttributeType.HEALTH).Max;
        ShowWallHp(afterHp, max);
    }

    private void ShowWallHp(int hp, int max)
    {
        // Example: 750 of 1000 fills 0.75 and reads "750/1000".
        pb_wall_hp.SetValue(max > 0 ? Mathf.Clamp01((float)hp / max) : 0f);
        lbl_wall_hp.Text = hp + "/" + max;
    }

    /// <summary>
    /// 城墙伤害飘字: 0城战 1国战攻方 2国战守方
    /// </summary>
    public ComponentHudView AddHudView(int type)
    {
        // Any type other than 1 or 2 goes to the town wall parent.
        CGameObject parent = type == 1 ? go_atk_wall_huds : (type == 2 ? go_def_wall_huds : go_wall_huds);
        ComponentHudView view = parent.AddItem<ComponentHudView>();
        // Indexer assignment, so adding the same view again overwrites its entry instead of
        // throwing.
        dicHud_Parent[view] = parent;
        return view;
    }

    public void RemoveHudView(ComponentHudView view)
    {
        CGameObject parent;
        // Views not added through AddHudView, or already removed, are ignored.
        if (dicHud_Parent.TryGetValue(view, out parent))
        {
            parent.RemoveItem(view);
            dicHud_Parent.Remove(view);
        }
    }
    #endregion

    #region 战旗
    /// <summary>
    /// 本战场使用中的经验旗与剩余时间
    /// </summary>
    private void UpdateExpFlag(int sceneId)
    {
        if (!isInit || sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        ExpFlagMessageVo vo = BattleFlagData.Ins.GetExpFlag(sceneId);
        // No flag gives MinValue, which is never later than server time, so the widget hides.
        // Otherwise Update counts down to the end time.
        expFlagEndTime = vo == null ? DateTime.MinValue : vo.endTime;
        go_exp_flag.SetActive(expFlagEndTime > Game.Ins.serverTime);
    }

    /// <summary>
    /// 本战场自己使用中的军旗与剩余时间
    /// </summary>
    private void UpdateMilitalyFlag(int sceneId)
    {
        // Only the current role's own military flag is tracked here; without a current role
        // nothing changes.
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        if (!isInit || sceneId != BattleMgr.Ins.curSceneId || role == null)
        {
            return;
        }
        MilitiaryFlagMessageVo vo = BattleFlagData.Ins.GetMilitiaryFlag(sceneId, role.roleid);
        milFlagEndTime = vo == null ? DateTime.MinValue : vo.endTime;
        go_mil_flag.SetActive(milFlagEndTime > Game.Ins.serverTime);
    }

    /// <summary>
    /// 战场上玩家的军旗: 1撤下 2插上(依次插在城池空着的军旗点上, 小地图上同时显示)
    /// </summary>
    private void UpdateBattleMilitalyFlag(int sceneId, long roleId, int type)
    {
        if (!isInit || sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        // Any existing flag for this role is first removed from the battlefield and from the small
        // map. Type 1 therefore ends with no flag, and type 2 does not leave two.
        BattleMilitaryFlag flag = Battlefield.Ins.GetBattleMilitaryFlagByRoleId(roleId);
        if (flag != null)
        {
            Battlefield.Ins.ClearPositionPlayerFlagByRoleId(flag);
        }
        ComponentFlagSpriteView view;
        if (dicRoleId_FlagSprite.TryGetValue(roleId, out view))
        {
            go_small_map.RemoveItem(view);
            dicRoleId_FlagSprite.Remove(roleId);
        }
        MilitiaryFlagMessageVo vo = BattleFlagData.Ins.GetMilitiaryFlag(sceneId, roleId);
        TownConfigVo townConfigVo = ConfigManager.Ins.Get<TownConfigVo>(sceneId);
        // Only type 2 with both a flag record and a town config places a new flag.
        if (type != 2 || vo == null || townConfigVo == null)
        {
            return;
        }
        // The first military point with no flag gets this one. If every point is taken, no flag is
        // placed. Example: with points 0 and 1 occupied and 2 free, the flag goes to index 2.
        for (int i = 0; i < townConfigVo.militaryPointList.Count; i++)
        {
            if (Battlefield.Ins.GetBattleMilitaryFlagByIndex(i) == null)
            {
                CreateMilitaryFlag(vo, i, townConfigVo.militaryPointList[i]);
                break;
            }
        }
    }

    private void CreateMilitaryFlag(MilitiaryFlagMessageVo vo, int index, Point point)
    {
        // Defaults to the enemy model and sprite. The player's own flag and same-camp allies
        // switch to their own model and the other sprite.
        EFlagType resName = EFlagType.military_enemy;
        string spriteName = "icon_zd_0013_02";
        // A role not in the scene's fight list gives null here and keeps the enemy look.
        FightRoleMessageVo fightRole = BattleData.Ins.GetCurSceneFightRole(vo.roleid);
        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().roleid == vo.roleid)
        {
            resName = EFlagType.military_self;
            spriteName = "icon_zd_0013_01";
        }
        else if (fightRole != null && BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), fightRole.eGroupCamp))
        {
            resName = EFlagType.military_friend;
            spriteName = "icon_zd_0013_01";
        }
        GameObject go = LoadManager.Ins.GetInstanceFlag(resName.ToString());
        // A missing model is logged and replaced by the pool's default model, so the flag is still
        // placed.
        if (go == null)
        {
            LogUtil.LogError_sys("加载旗子模型资源失败---找不到 res : " + resName);
            go = Singleton<MemPoolManager>.Ins.GetDefaultModel();
        }
        BattleMilitaryFlag entity = new BattleMilitaryFlag();
        entity.Init(go, vo);
        entity.index = index;
        // Parented under the battlefield's flag root, placed at the military point's 3D position,
        // turned to the default battle rotation, and registered with the battlefield.
        UITool.AddChild(go.transform, Battlefield.Ins.tfPositionFlag);
        entity.Transform.position = Singleton<MapManager>.Ins.ChangePointTo3D(point);
        entity.Rotation = Quaternion.Euler(Const.DEFAULT_BATTLE_ENTITY_ROTATION);
        Battlefield.Ins.AddEntity(entity);

        ComponentFlagSpriteView view = CreateFlagSprite();
        view.sp_flag_sprite.SetSpriteName(spriteName);
        view.go_monster_refresh.SetActive(false);
        // Small-map position: the entity's 3D position is converted to 2D map coordinates and
        // multiplied by smallMapScale. y is negated, as in SyncSceneMap.
        Vector2 localPos = Singleton<MapManager>.Ins.Change3DTo2D(entity.Position) * Singleton<MapManager>.Ins.smallMapScale;
        view.go.transform.localPosition = new Vector3(localPos.x, -localPos.y, 0f);
        dicRoleId_FlagSprite[vo.roleid] = view;
    }
    #endregion

    #region 战斗结果
    /// <summary>
    /// 城战结束: 城池归己方阵营即胜利
    /// </summary>
    public void FightOver()
    {
        // The result is a win when the town's camp in WorldData equals the role's camp; missing
        // town or role data counts as a loss.
        bool isWin = false;
        TownVo townVo = WorldData.Ins.GetTown(BattleMgr.Ins.curSceneId);
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        if (townVo != null && townVo.messageVo != null && role != null)
        {
            isWin = townVo.messageVo.camp == role.camp;
        }
        // Auto deploy is switched off locally before the result window opens.
        BattleMgr.Ins.IsAutoDispatch = false;
        MediatorManager.Ins.GetBaseMediator<TownBattleResultMediator>().ShowResult(isWin);
    }

    public void FightOverCountryWar(bool isWin)
    {
        BattleMgr.Ins.IsAutoDispatch = false;
        MediatorManager.Ins.GetBaseMediator<TownBattleResultMediator>().ShowResult(isWin);
    }
    #endregion

    #region 战场提示
    /// <summary>
    /// 玩家离场 (撤退/增援撤离): 自己离场时显示倒计时
    /// </summary>
    public void FightRoleLeave(FightRoleLeaveMessageVo vo)
    {
        if (!isInit || isNoOpen || vo.sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        // Only the player's own leaving starts the countdown; every leave in this scene refreshes
        // the guard count.
        if (vo.leaveRoleId == RoleData.Ins.GetCurRole().roleid)
        {
            roleLeaveTime = vo.timer;
            go_role_leave.SetActive(roleLeaveTime > 0f);
        }
        InitCurGuardNum();
    }

    public void CutRoadTipLastTime(bool show)
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        go_cut_road_tip.SetActive(show);
    }

    public void ShowCutRoad()
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        go_cut_road.SetActive(true);
    }

    public void FightMonsterRefresh(FightMonsterRefreshMessageVo vo)
    {
        if (!isInit || isNoOpen || vo.sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        // Shown only while the deadline is still ahead; Update then counts down to it and hides
        // it.
        monsterRefreshEndTime = vo.endTime;
        go_monster_refresh.SetActive(vo.endTime > Game.Ins.serverTime);
    }

    public void FightMonsterTactics(FightMonsterTacticsMessageVo vo)
    {
        if (!isInit || isNoOpen || vo.sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        monsterTacticsEndTime = vo.endTime;
        go_monster_tactics.SetActive(vo.endTime > Game.Ins.serverTime);
    }

    /// <summary>
    /// 散谣开始: 返回当前消息索引
    /// </summary>
    public int PlaySY()
    {
        // Index 0 is returned whether or not the panel is built.
        if (isInit)
        {
            go_sy.SetActive(true);
        }
        return 0;
    }

    /// <summary>
    /// 散谣结束: 返回无消息的索引
    /// </summary>
    public int StopSY()
    {
        if (isInit)
        {
            go_sy.SetActive(false);
        }
        return SY_NONE;
    }

    /// <summary>
    /// 闪电战落点
    /// </summary>
    public void SetLightEffectShow(int x, int y)
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        // Reverses the conversion in BattlefieldBtnClick: x minus the map offset, and on y the
        // offset minus the position, which puts y below the top of the view.
        Vector2 pos = Singleton<MapManager>.Ins.ChangePointTo2D(new Point(x, y));
        Vector2 mapOffset = Singleton<MapManager>.Ins.CalcMapOffset(viewSize);
        go_light_effect.Position = new Vector2(pos.x - mapOffset.x, mapOffset.y - pos.y);
        go_light_effect.SetActive(true);
        // Update hides the effect after EFFECT_SHOW_TIME seconds.
        lightEffectTime = EFFECT_SHOW_TIME;
    }

    /// <summary>
    /// 闪电战: 使用闪电道具后点击战场, 屏幕坐标(左下角原点) -> 场景地图2D坐标 -> 格子
    /// </summary>
    private void BattlefieldBtnClick(CButton source)
    {
        // Clicks count only while the lightning state is on.
        if (!BattleData.Ins.IsLightingState)
        {
            return;
        }
        Vector2 mapOffset = Singleton<MapManager>.Ins.CalcMapOffset(viewSize);
        Vector3 mouse = Input.mousePosition;
        // Screen y counts from the bottom, so it is flipped before scaling to the design size.
        // Example: a 1920x1080 screen, a 1280x720 design and offset (100, 50) map a tap at (960,
        // 270) to x 100 + 960*1280/1920 = 740 and y 50 + 810*720/1080 = 590.
        Vector2 pos = new Vector2(mapOffset.x + mouse.x * viewSize.x / Screen.width, mapOffset.y + (Screen.height - mouse.y) * viewSize.y / Screen.height);
        Point point = Singleton<MapManager>.Ins.Change2DToPoint(pos);
        BattleData.Ins.SendPlayerLightningReq(point.x, point.y);
        // The lightning state is switched off after one request, so each use targets one point.
        BattleData.Ins.IsLightingState = false;
    }

    public void SetBoomEffectShow()
    {
        if (!isInit || isNoOpen)
        {
            return;
        }
        go_boom_effect.SetActive(true);
        // Update hides the effect when this countdown runs out.
        boomEffectTime = EFFECT_SHOW_TIME;
    }

    /// <summary>
    /// 当前战场的特殊底座数量
    /// </summary>
    public void RefreshSpeMonsterUI()
    {
        if (!isInit)
        {
            return;
        }
        List<SpeMonsterBase> list;
        // A scene with no entry counts as 0.
        int num = BattleMgr.Ins.allSpeMonsterBaseList.TryGetValue(BattleMgr.Ins.curSceneId, out list) ? list.Count : 0;
        lbl_spe_monster_num.Text = num.ToString();
    }

    public void ShowDefenderSpeBtn(bool show)
    {
        if (!isInit)
        {
            return;
        }
        btn_defender_spe.SetActive(show);
    }

    public void RefreshThreeKindomsWarStartTip(bool show)
    {
        if (!isInit)
        {
            return;
        }
        // Cleared before adding, so repeated calls do not pile up tip items.
        go_three_kindoms_tip.ClearItem();
        go_three_kindoms_tip.SetActive(show);
        if (show)
        {
            ComponentThreeKindomsWarStartTipItem item = go_three_kindoms_tip.AddItem<ComponentThreeKindomsWarStartTipItem>();
            item.RefreshUI(0);
        }
    }

    public void RefreshGameLevel(int level)
    {
        if (!isInit)
        {
            return;
        }
        // The level is converted with NumChangeToChinese and passed into language text 129.
        lbl_game_level.Text = Language.GetTextByLanguageId(129, Language.NumChangeToChinese(level.ToString()));
    }

    public void RefreshRemainMonsterNum(int remainNum, int totalNum)
    {
        if (!isInit)
        {
            return;
        }
        lbl_remain_monster.Text = remainNum + "/" + totalNum;
    }
    #endregion

    #region 掉落飘字
    /// <summary>
    /// 掉落/获得的道具按顺序飘出, 每个相隔 interval 秒
    /// </summary>
    public void EnqueueShowItem(ShowItemMessageVo messageVo, ShowItemViewType viewType, float interval)
    {
        // A null message is dropped and nothing is queued.
        if (messageVo == null)
        {
            return;
        }
        ShowItemVo vo = new ShowItemVo();
        vo.messageVo = messageVo;
        vo.viewType = viewType;
        vo.interval = interval;
        showItemQueue.Enqueue(vo);
    }

    private void UpdateShowItem(float deltaTime)
    {
        // The interval is counted from when an item appears, so an item with interval 0.3 holds
        // the next one back 0.3 s. At most one item leaves the queue per frame.
        showItemTime -= deltaTime;
        if (showItemQueue.Count > 0 && showItemTime <= 0f)
        {
            ShowItemVo vo = showItemQueue.Dequeue();
            showItemTime = vo.interval;

            // LEFT and RIGHT choose their columns; any other type goes to the middle.
            CGameObject parent = vo.viewType == ShowItemViewType.LEFT ? go_show_item_left : (vo.viewType == ShowItemViewType.RIGHT ? go_show_item_right : go_show_item_middle);
            ComponentShowItemView view = parent.AddItem<ComponentShowItemView>();
            view.Init(vo.messageVo.hpSign);
            ItemConfigVo configVo = ConfigManager.Ins.Get<ItemConfigVo>(vo.messageVo.itemId);
            // An unknown item id shows an empty name but still shows the count, e.g. "+5".
            view.lbl_show_item.Text = configVo == null ? string.Empty : configVo.name;
            view.lbl_show_item_num.Text = "+" + vo.messageVo.itemNum;
            showItemViewList.Add(view);
            dicShowItem_Parent[view] = parent;
        }

        // Walks backwards so that RemoveAt does not skip the following view.
        for (int i = showItemViewList.Count - 1; i >= 0; i--)
        {
            ComponentShowItemView view = showItemViewList[i];
            view.Update(deltaTime);
            // Each view advances its own lifeTime in Update. Past 1.5 s it is removed from its
            // parent and from both lookups.
            if (view.lifeTime > SHOW_ITEM_LIFE_TIME)
            {
                dicShowItem_Parent[view].RemoveItem(view);
                dicShowItem_Parent.Remove(view);
                showItemViewList.RemoveAt(i);
            }
        }
    }
    #endregion

    #region 小地图
    public ComponentCreatureSpriteView CreateCreatureSprite()
    {
        // Sprites are added under go_small_map, so ChangeSmallMapTexture and ExitBattle clear them
        // along with the flags.
        return go_small_map.AddItem<ComponentCreatureSpriteView>();
    }

    public ComponentFlagSpriteView CreateFlagSprite()
    {
        return go_small_map.AddItem<ComponentFlagSpriteView>();
    }

    /// <summary>
    /// 换战场: 小地图贴图与比例 (小地图宽 / 场景地图宽)
    /// </summary>
    public void ChangeSmallMapTexture()
    {
        if (!isInit)
        {
            return;
        }
        BattlefieldConfigVo configVo = Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo;
        if (configVo == null)
        {
            return;
        }
        tx_small_map.uiTexture.mainTexture = LoadManager.Ins.LoadResources<Texture>("Texture/SmallMap/" + configVo.resId);
        // Example: a map 2000 wide at scale 1.5 spans 3000 units, and a 300-wide texture gives
        // smallMapScale 0.1. A width of zero gives 0 instead of dividing by zero.
        float mapWidth = configVo.width * configVo.scale;
        Singleton<MapManager>.Ins.smallMapScale = mapWidth > 0 ? tx_small_map.GetWidget().width / mapWidth : 0f;
        // Old sprites are cleared because their positions were computed with the previous scale.
        go_small_map.ClearItem();
    }

    /// <summary>
    /// 小地图上的视野框跟随场景焦点
    /// </summary>
    public void SyncSceneMap()
    {
        if (!isInit)
        {
            return;
        }
        Vector2 mapOffset = Singleton<MapManager>.Ins.CalcMapOffset(viewSize);
        float scale = Singleton<MapManager>.Ins.smallMapScale;
        // The view frame uses the same scale as the flag sprites, with y negated for the small
        // map.
        sp_small_map_view.Position = new Vector2(mapOffset.x * scale, -mapOffset.y * scale);
    }
    #endregion

    private void ExitBtnClick(CButton source)
    {
        // The leave request is sent, and the local battle exit is called straight after it.
        BattleData.Ins.SendPlayerLeaveSceneReq(0);
        BattleMgr.Ins.ExitBattle(BattleMgr.Ins.curSceneId);
    }

    private void ExpBtnClick(CButton source)
    {
        // Only a request; the flag widget appears when UpdateExpFlag later finds an active flag.
        BattleFlagData.Ins.SendUseExpFlagReq(BattleMgr.Ins.curSceneId);
    }

    private void MilBtnClick(CButton source)
    {
        // Only a request; the flag widget appears when UpdateMilitalyFlag later finds an active
        // flag for the current role.
        BattleFlagData.Ins.SendUseMilitaryFlagReq(BattleMgr.Ins.curSceneId);
    }
}
