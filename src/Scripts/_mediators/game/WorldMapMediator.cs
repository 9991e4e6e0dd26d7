using UnityEngine;
using System.Collections.Generic;

public class WorldMapMediator : BaseMediator
{
    /// <summary>
    /// Town view objects found in the panel, one per configured town id that GetCom could resolve;
    /// Init turns each into a TownComponent.
    /// </summary>
    readonly List<CGameObject> goList = new List<CGameObject>();
    /// <summary>
    /// Town id to view component; the id comes from ModuleUtil.GetTownIdByName on the object's
    /// name. Most handlers check ContainsKey first, while DeleteAffairUI, RefreshStartAffairUI,
    /// RefreshAffairGrayState, UpdateCityChangeApplyState, RefreshBussinessTradeProgress and
    /// RefreshRebuildingTown index it directly and so expect the id to have a view.
    /// </summary>
    public Dictionary<int, TownComponent> dicTownId_View = new Dictionary<int, TownComponent>();
    CButton btn_bg;
    CGameObject     go_map_offset;
    CButton btn_reward;
    CGrid grid_both;
    CButton btn_back_war;
    CButton btn_return;
    CButton btn_integer_refresh;
    CSprite sp_refresh_type;
    CLabel lbl_refresh_name;
    CLabel lbl_refresh_state;
    CLabel lbl_refresh_time;
    CButton btn_alliance;
    CLabel lbl_nation_num;
    CSprite sprite_normal_flag;
    CButton btn_weak;
    CGameObject go_weak_tip;
    CLabel lbl_alliance_state;
    CGameObject go_btn_contain;
    GameObject obj_alliance_effect;
    CSprite sp_red_point;
    CTexture tx_roughBg;
    CLabel lbl_btn_name;
    CLabel lbl_weak_name;
    CLabel lbl_weak_tip;
    /// <summary>
    /// Number of TownConfigVo rows; it only sizes the temporary id array in GetCom.
    /// </summary>
    int TOWN_NUM = 0;
    /// <summary>
    /// True from a press-down until the matching press-up on the background, a town icon or a
    /// town's affair or business button; Update pans the map only while it is true, and
    /// ControlEdgeMove hides or restores the side widgets from it.
    /// </summary>
    bool isPressed = false;
    /// <summary>
    /// Pointer position sampled on press and again after every panning frame, so each frame moves
    /// the map only by the movement since the previous frame.
    /// </summary>
    Vector2 mousePosition;
    /// <summary>
    /// Duration in seconds of the gather event's first state: a config parameter times 60 (a
    /// parameter of 5 gives 300), then added to stateChangedTime. It stays 0 when the config entry
    /// is missing.
    /// </summary>
    int interalRefreshCallWorker = 0;
    /// <summary>
    /// Same conversion for the gather event's second state, used with stateChangedTime in Open and
    /// UpdateGetGAGatherEvent.
    /// </summary>
    int interalRefreshCollected = 0;
    /// <summary>
    /// Length in seconds of an attack-reward window, counted from each reward's createTime; also
    /// parameter times 60.
    /// </summary>
    int atkTownRewardTime = 0;
    /// <summary>
    /// Seconds left in the gather event's current state; set in Open and UpdateGetGAGatherEvent
    /// from server time and lowered by each frame's deltaTime in RefreshInteralState.
    /// </summary>
    float interalRefreshTime = 0;
    /// <summary>
    /// Time since WorldData.startNormalRefreshAffairTime, recomputed every frame by
    /// RefreshAgainStartAffair and compared with a configured period.
    /// </summary>
    float normalRefreshAffairAddTime = 0;
    public override void LoadWin() { LoadWinPrefab("panel/slg/world/panel_world_map"); }

    /// <summary>
    /// Looks up every widget through panel.GetCom using the "(Type)name" key format, then looks up
    /// one "(GameObject)&lt;id&gt;" object for each configured town.
    /// </summary>
    protected override void GetCom()
    {
        btn_bg = (CButton)panel.GetCom("(Button)btn_bg");
        go_map_offset = (CGameObject)panel.GetCom("(GameObject)go_map_offset");
        btn_reward = (CButton)panel.GetCom("(Button)btn_reward");
        grid_both = (CGrid)panel.GetCom("(Grid)grid_both");
        btn_back_war = (CButton)panel.GetCom("(Button)btn_back_war");
        btn_return = (CButton)panel.GetCom("(Button)btn_return");
        btn_integer_refresh = (CButton)panel.GetCom("(Button)btn_integer_refresh");
        sp_refresh_type = (CSprite)panel.GetCom("(Sprite)sp_refresh_type");
        lbl_refresh_name = (CLabel)panel.GetCom("(Label)lbl_refresh_name");
        lbl_refresh_state = (CLabel)panel.GetCom("(Label)lbl_refresh_state");
        lbl_refresh_time = (CLabel)panel.GetCom("(Label)lbl_refresh_time");
        btn_alliance = (CButton)panel.GetCom("(Button)btn_alliance");
        lbl_nation_num = (CLabel)panel.GetCom("(Label)lbl_nation_num");
        sprite_normal_flag = (CSprite)panel.GetCom("(Sprite)sprite_normal_flag");
        btn_weak = (CButton)panel.GetCom("(Button)btn_weak");
        go_weak_tip = (CGameObject)panel.GetCom("(GameObject)go_weak_tip");
        lbl_alliance_state = (CLabel)panel.GetCom("(Label)lbl_alliance_state");
        go_btn_contain = (CGameObject)panel.GetCom("(GameObject)go_btn_contain");
        lbl_btn_name = (CLabel)panel.GetCom("(Label)lbl_btn_name");
        lbl_weak_name = (CLabel)panel.GetCom("(Label)lbl_weak_name");
        lbl_weak_tip = (CLabel)panel.GetCom("(Label)lbl_weak_tip");
        // Town ids come from config, so a town with no matching object in the prefab simply has no
        // view here.
        List<TownConfigVo> list = ConfigManager.Ins.GetList<TownConfigVo>();
        //a window loaded again (after a re-login's DestoryWin): the towns of the old window go
        goList.Clear();
        dicTownId_View.Clear();
        // Copying the ids into an array first does not change the result; the second loop resolves
        // each id to its view object.
        TOWN_NUM = list.Count;
        int[] towns = new int[TOWN_NUM];
        for (int i = 0; i < list.Count; i++)
        {
            towns[i] = list[i].id;
        }
        for (int i = 0; i < towns.Length; i++)
        {
            CGameObject com = (CGameObject)panel.GetCom("(GameObject)" + towns[i]);
            // Ids without a view object are skipped without a log, so goList and dicTownId_View
            // can hold fewer entries than the config list.
            if (com != null)
            {
                goList.Add(com);
            }
        }
        sp_red_point = (CSprite)panel.GetCom("(Sprite)sp_red_point");
    }

    protected override void Init()
    {
        // GetCom has to come first: the loop below reads goList and the delegate wiring needs the
        // button fields it fills.
        GetCom();
        SetFix(Layer.PopUI2);
        SetMaskActive(false);
        for (int i = 0; i < goList.Count; i++)
        {
            // Attaches a TownComponent to the view object; its click handlers live on the
            // component, while press, drag and release go to this mediator.
            TownComponent sc = goList[i].AddItem<TownComponent>();
            // Dictionary.Add throws if two view objects map to the same id; the Clear in GetCom
            // keeps a second Init from colliding with the previous window's towns.
            dicTownId_View.Add(ModuleUtil.GetTownIdByName(goList[i].tf.name), sc);
            // A press on a town icon also starts map panning, so a drag that begins on an icon
            // still moves the map; the click itself is handled by the component.
            sc.btn_twon_icon.SetClickDelegate(sc.BtnClickTownIcon);
            sc.btn_twon_icon.SetDragDeleate(DragBtnPressDown);
            sc.btn_twon_icon.SetPressDownDeleate(PressBtnPressDown);
            sc.btn_twon_icon.SetPressUpDeleate(DragBtnPressUp);

            // Change and apply markers are the ones UpdateCityChangeApplyState shows while
            // choosing a fief city.
            sc.sp_change.SetClickDelegate(sc.BtnClickChange);
            sc.sp_apply.SetClickDelegate(sc.BtnClickApply);
            // Same id used as the dictionary key, so curCityId and the key always agree for each
            // component.
            sc.curCityId = ModuleUtil.GetTownIdByName(goList[i].tf.name);

            sc.btn_vote_icon.SetClickDelegate(sc.BtnClickVote);

            // The affair and business buttons get the same three panning handlers as the icon,
            // plus an enable callback on the component that recolours them.
            sc.btn_affair_event.SetClickDelegate(sc.BtnClickAffair);
            sc.btn_affair_event.SetEnableDelegate(sc.SetEnableColor);
            sc.btn_affair_event.SetDragDeleate(DragBtnPressDown);
            sc.btn_affair_event.SetPressDownDeleate(PressBtnPressDown);
            sc.btn_affair_event.SetPressUpDeleate(DragBtnPressUp);

            sc.btn_bussiness.SetClickDelegate(sc.BtnClickBussiness);
            sc.btn_bussiness.SetEnableDelegate(sc.SetEnableColor);
            sc.btn_bussiness.SetDragDeleate(DragBtnPressDown);
            sc.btn_bussiness.SetPressDownDeleate(PressBtnPressDown);
            sc.btn_bussiness.SetPressUpDeleate(DragBtnPressUp);
        }
        btn_reward.SetClickDelegate(BtnClickReward);
        btn_back_war.SetClickDelegate(BtnClickBackWar);
        btn_return.SetClickDelegate(BtnClickReturn);
        btn_integer_refresh.SetClickDelegate(BtnClickIntegerRefresh);
        // The background forwards press, drag and release to the panning handlers; with the town
        // buttons above, a drag can start anywhere on the map.
        btn_bg.SetPressDownDeleate(PressBtnPressDown);
        btn_bg.SetDragDeleate(DragBtnPressDown);
        btn_bg.SetPressUpDeleate(DragBtnPressUp);
        btn_bg.StateColor(false);
        btn_alliance.SetClickDelegate(BtnClickAlliance);
        // The weak-alliance tip is shown while the button is held: press-down calls BtnClickWeak,
        // which shows it, and press-up calls BtnPressDownWeak, which hides it.
        btn_weak.SetPressDownDeleate(BtnClickWeak);
        btn_weak.SetPressUpDeleate(BtnPressDownWeak);

        // The three timing values are read once here; a missing entry leaves the matching field at
        // 0.
        CurConfigConfigVo callworkerVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2607);
        if (callworkerVo != null)
        {
            interalRefreshCallWorker = (GameUtil.IntParse(callworkerVo.parameter)) * 60;
        }
        callworkerVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2608);
        if (callworkerVo != null)
        {
            interalRefreshCollected = (GameUtil.IntParse(callworkerVo.parameter)) * 60;
        }
        callworkerVo = ConfigManager.Ins.Get<CurConfigConfigVo>(1401);
        if (callworkerVo != null)
        {
            atkTownRewardTime = (GameUtil.IntParse(callworkerVo.parameter)) * 60;
        }

        // Both effects are attached under their buttons' transforms, so they appear and vanish
        // with the buttons when SetActive toggles them.
        Singleton<EffectManager>.Ins.PlayUiEffect("ruoguoanniu", btn_weak.tf, btn_weak.GetWidget());
        Singleton<EffectManager>.Ins.PlayUiEffect("gongchengjiangli_tishi", btn_reward.tf, btn_reward.GetWidget());
        // Static captions come from the language table by id.
        lbl_btn_name.Text = Language.GetTextByLanguageId(1073);
        lbl_weak_name.Text = Language.GetTextByLanguageId(1074);
        lbl_weak_tip.Text = Language.GetTextByLanguageId(1075);
    }

    /// <summary>
    /// One-shot timer target set up in FirstOpen; it closes the progress bar that FirstOpen
    /// started.
    /// </summary>
    private void TimerDelay(object[] obj)
    {
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().ProgressComplete();
    }

    /// <summary>
    /// Fixed font sizes that replace the prefab's sizes for this language setting; only the labels
    /// listed are changed.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_btn_name.FontSize = 24;
        lbl_alliance_state.FontSize = 28;
        lbl_nation_num.FontSize = 23;
        lbl_weak_name.FontSize = 18;
        lbl_weak_tip.FontSize = 18;
        lbl_refresh_name.FontSize = 18;
        lbl_refresh_state.FontSize = 16;
        lbl_refresh_time.FontSize = 16;
    }

    /// <summary>
    /// Runs on the first opening only: it shows a progress bar, subscribes all data callbacks,
    /// draws the initial map state and sends the two initial requests.
    /// </summary>
    protected override void FirstOpen()
    {
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().StartProgress(Language.GetTextByLanguageId(210));
        // Schedules TimerDelay once with a delay of 2 as counted by TimerMgr, so the progress bar
        // stays up for that long.
        TimerMgr.Ins.AddTimer(TimerDelay, 2, TimerMgr.eTaskType.OneTime);
        WorldData.Ins.updateCapitalTownDelegate += RefreshCapitalTown;
        VoteData.Ins.UpdateVoteDelegate += UpdateVote;
        VoteData.Ins.UpdateRemoveVoteDeleagate += UpdateRemoveVote;
        AtkTownRewardData.Ins.UpdateAtkTownRewardDelegate += UpdateAtkCityAwardInfo;
        TradeData.Ins.updateTownTradeDelegate += UpdateTownTrade;
        TradeData.Ins.RemoveTownTradeDelegate += RemoveTownTrade;
        InteralRefreshData.Ins.UpdateGetGAGatherEventAffairDelegate += UpdateGetGAGatherEvent;
        WorldData.Ins.UpdateCityInfosDelegate += UpdateCityChangeApplyState;
        WorldData.Ins.UpdateCityDataPushMsgDelegate += UpdateCityDataPushMsg;
        WorldData.Ins.UpdateExecGADelegate += UpdateExecGA;
        FiefBuildingData.Ins.UpdateTackManorInfoDelegate += UpdateTackManorInfo;
        FiefBuildingData.Ins.UpdateFiefBtnShowDelegate += UpdateFiefBtnShow;
        AllianceData.Ins.UpdateAllianceDelegate += RefreshAllianceUI;
        PrivilegeAssistantData.Ins.OpenPrivilegeTabDelegate += StairAutoAffair;
        // Starts the periodic affair refresh from now; RefreshAgainStartAffair compares the time
        // since this stamp with its configured period.
        WorldData.Ins.startNormalRefreshAffairTime = Game.Ins.serverTime;
        // Order matters: InitAllTownShow hides every per-town widget, and the following calls show
        // them again where the data asks for it.
        InitAllTownShow();
        RefreshStartAffairUI();
        UpdateVote();
        InitAtkCityAwardShow();
        InitTradeShow();
        RefreshAtkTownRewardBtnShow();
        RefreshInitFiefUI();
        // The Vector2 overload: nudges the map toward the stored local position and sets it as
        // target, so Update finishes the move.
        SetMapPos(WorldData.Ins.LocalMapPos());
        // These requests go out after the subscriptions above, so callbacks raised by the data
        // side already have their handlers.
        InteralRefreshData.Ins.SendGetGAGatherEvent();
        AllianceData.Ins.SendGetAllianceCamps();
        if (GuideMgr.Ins.IsGuideComplete()) { MediatorManager.Ins.GetBaseMediator<AdvertisementMediator>().OpenUI(); }
    }

    /// <summary>
    /// Runs on every opening. The gather countdown is recomputed from stateChangedTime plus the
    /// state's duration, so it matches server time rather than whatever value was left from the
    /// last time the panel was open.
    /// </summary>
    public override void Open()
    {
        base.Open();
        // The resource bar is opened alongside the map unless the ThreeKindomsWar panel is open.
        if (!MediatorManager.Ins.GetBaseMediator<ThreeKindomsWarMediator>().IsOpen)
        {
            MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().Open();
        }
        CheckCanBackWar();
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo != null)
        {
            if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 1)
            {
                interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalRefreshCallWorker));
            }
            else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 2)
            {
                interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalRefreshCollected));
            }
            else
            {
                interalRefreshTime = 0;
            }
        }
    }

    /// <summary>
    /// The base close gets null while the caller's button is forwarded to AtkTaskMediator, which is
    /// closed along with the map.
    /// </summary>
    public override void Close(CButton resource)
    {
        base.Close(null);
        MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().Close(resource);
    }

    public override void Update(float deltaTime)
    {
        // Nothing runs before the window is built, because every step below reads widgets or town
        // views created in Init.
        if (!isInit)
        {
            return;
        }
        // Panning only happens once the guide is complete, even when a press is held.
        if (GuideMgr.Ins.IsGuideComplete() && isPressed)
        {
            // Delta is old pointer minus new, and subtracting it moves the map with the pointer.
            // Pointer from (100,100) to (130,90): delta (-30,10), map offset moves by (+30,-10).
            Vector2 realDelPos = mousePosition - (Vector2)Input.mousePosition;
            Vector2 realOffestPos = go_map_offset.Position - realDelPos;
            // ModuleUtil.CorrectMapOffsetMapPos clamps the offset using a range of minVecCritical
            // minus maxVecCritical.
            realOffestPos = ModuleUtil.CorrectMapOffsetMapPos(realOffestPos, new Vector2(WorldData.Ins.minVecCritical.x - WorldData.Ins.maxVecCritical.x, WorldData.Ins.minVecCritical.y - WorldData.Ins.maxVecCritical.y));
            // Setting current and target to the same value keeps MoveToTargetPos from easing back
            // toward an older target while dragging.
            go_map_offset.Position = WorldData.Ins.curMapPos = WorldData.Ins.targetMapPos = realOffestPos;
            mousePosition = Input.mousePosition;
        }
        // MoveToTargetPos runs every frame, so targets set by SetMapPos or a reward click animate
        // even with no press held.
        MoveToTargetPos();
        // All countdowns after this are recomputed from server time each frame, except the gather
        // one, which counts down by deltaTime.
        RefreshInteralState(deltaTime);
        RefreshAgainStartAffair();
        RefreshGoveAffProgressInfo();
        RefreshBussinessTradeProgress();
        RefreshRebuildingTown();
        RefreshAtkTownReward();
    }

    #region 按钮回调
    /// <summary>
    /// Starts panning: Update diffs the pointer against this sample on the next frame.
    /// </summary>
    public void PressBtnPressDown(CButton source)
    {
        isPressed = true;
        mousePosition = Input.mousePosition;
    }

    /// <summary>
    /// During a drag isPressed is normally true, so this slides the side widgets out of view.
    /// </summary>
    public void DragBtnPressDown(CButton source)
    {
        ControlEdgeMove();
    }

    /// <summary>
    /// Ends panning, then ControlEdgeMove slides the side widgets back because isPressed is now
    /// false.
    /// </summary>
    public void DragBtnPressUp(CButton source)
    {
        isPressed = false;
        ControlEdgeMove();
    }

    /// <summary>
    /// Centres the map on the city of the first reward in GetAtkTownList2 and points its arrow in
    /// reward mode; an empty list or a reward with no messageVo does nothing.
    /// </summary>
    private void BtnClickReward(CButton source)
    {
        List<AtkTownRewardVo> vo = AtkTownRewardData.Ins.GetAtkTownList2();
        if (vo != null && vo.Count > 0 && vo[0].messageVo != null)
        {
            SetMapPos(vo[0].messageVo.cityId, DirectArrowState.AtkCityReward);
        }
    }

    /// <summary>
    /// battleSceneId 0 means no battle is running, and then the click does nothing. If the player
    /// is already in the battle scene the battle UI opens; otherwise an enter-scene request is sent
    /// whose second argument is 2 when battleSceneState is 3 and 1 otherwise.
    /// </summary>
    private void BtnClickBackWar(CButton source)//返回战场
    {
        if (BattleMgr.Ins.battleSceneId != 0)
        {
            if (BattleMgr.Ins.battleSceneId == BattleMgr.Ins.curSceneId)
            {
                MediatorManager.Ins.OpenBattle();
            }
            else
            {
                if (BattleMgr.Ins.battleSceneState == 3)
                {
                    BattleData.Ins.SendPlayerEnterScene(BattleMgr.Ins.battleSceneId, 2);
                }
                else
                {
                    BattleData.Ins.SendPlayerEnterScene(BattleMgr.Ins.battleSceneId, 1);
                }
            }
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.BackToWar);
        }
    }

    /// <summary>
    /// Leaves fief selection mode: restores the normal widgets, re-enables every town icon, hides
    /// the markers UpdateCityChangeApplyState may have shown, and reopens the fief building panel.
    /// </summary>
    public void BtnClickReturn(CButton source)
    {
        ControlShowByFiefState(true);
        foreach (TownComponent com in dicTownId_View.Values)
        {
            com.btn_twon_icon.SetEnable(true);
            com.sp_apply.SetActive(false);
            com.sp_change.SetActive(false);
            com.lbl_isCastellan.SetActive(false);
        }
        MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().Open();
    }

    /// <summary>
    /// Opens the gather-event panel and reports the step to the assistant, which can use
    /// BtnIntegerRefreshPos to point at this button.
    /// </summary>
    private void BtnClickIntegerRefresh(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<InteralRefreshMediator>().Open();
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.Mine);
    }

    private void BtnClickAlliance(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<AliianceMediator>().Open();
    }

    private void BtnPressDownWeak(CButton resource)
    {
        go_weak_tip.SetActive(false);
    }

    private void BtnClickWeak(CButton resource)
    {
        go_weak_tip.SetActive(true);
    }
    #endregion

    #region 地图部分功能
    /// <summary>
    /// 界面打开时候初始化地图城池状态
    /// </summary>
    private void InitAllTownShow()
    {
        // Each town first has its fief, affair, business and marker widgets hidden, then
        // RefreshTownUI draws it from its own id; later steps in FirstOpen show what the data asks
        // for.
        foreach (TownComponent come in dicTownId_View.Values)
        {
            come.go_my_city.SetActive(false);
            come.SetBtnAffairEventShow(false);
            come.btn_fief.SetActive(false);
            come.btn_bussiness.SetActive(false);
            come.sp_apply.SetActive(false);
            come.sp_change.SetActive(false);
            come.RefreshTownUI(come.curCityId);
        }
        // Three fixed town ids get the camp count label; an id with no view only logs an error.
        RefreshCapitalTown(101010);
        RefreshCapitalTown(201010);
        RefreshCapitalTown(301010);
    }

    /// <summary>
    /// Runs from InitAllTownShow and from WorldData's capital-town delegate. Only a town whose
    /// towntap is 1 is changed: its label becomes a camp caption plus the number of towns that camp
    /// holds, and its tip grid is moved to a fixed offset.
    /// </summary>
    public void RefreshCapitalTown(int cityId)
    {
        if (!dicTownId_View.ContainsKey(cityId))
        {
            LogUtil.LogError_sys("找不到城池id：" + cityId, false);
            return;
        }
        TownComponent com = dicTownId_View[cityId];
        // com.curCityId equals cityId, since Init sets both from the same name.
        TownVo vo = WorldData.Ins.GetTown(com.curCityId);
        if (vo == null)
        {
            return;
        }
        if (vo.messageVo.towntap == 1)
        {
            if (vo.messageVo.camp == 1)
            {
                // Text plus int concatenates, so camp 1 holding 7 towns shows the caption for 211
                // followed by "7".
                com.lbl_town_own_num.Text = Language.GetTextByLanguageId(211) + WorldData.Ins.GetTownListByCamp(vo.messageVo.camp).Count;
            }
            else if (vo.messageVo.camp == 2)
            {
                com.lbl_town_own_num.Text = Language.GetTextByLanguageId(212) + WorldData.Ins.GetTownListByCamp(vo.messageVo.camp).Count;
            }
            else if (vo.messageVo.camp == 3)
            {
                com.lbl_town_own_num.Text = Language.GetTextByLanguageId(213) + WorldData.Ins.GetTownListByCamp(vo.messageVo.camp).Count;
            }
            // This runs for every towntap 1 town, including one whose camp is not 1, 2 or 3, whose
            // label is then left as it was.
            com.grid_tip.tf.localPosition = new Vector3(38, -45, 0);
        }
    }

    /// <summary>
    /// Pushed town changes: each town that has both a view and data in WorldData is redrawn; ids
    /// without a view are skipped. The territory counter is then recomputed, since ownership may
    /// have changed.
    /// </summary>
    private void UpdateCityDataPushMsg(List<TownMessageVo> messageList)
    {
        for (int i = 0; i < messageList.Count; i++)
        {
            if (dicTownId_View.ContainsKey(messageList[i].cityid))
            {
                TownVo vo = WorldData.Ins.GetTown(messageList[i].cityid);
                if (vo != null)
                {
                    dicTownId_View[messageList[i].cityid].RefreshTownUI(messageList[i].cityid);
                }
            }
        }
        RefreshAllianceNumChange();
    }
    #endregion

    #region 投票
    /// <summary>
    /// Redraws the vote badge of every town listed in dicAtkCityVote_Vo with its count, votability
    /// and type; ids without a view are only logged.
    /// </summary>
    private void UpdateVote()
    {
        foreach (VoteVo vo in VoteData.Ins.dicAtkCityVote_Vo.Values)
        {
            if (dicTownId_View.ContainsKey(vo.townId))
            {
                dicTownId_View[vo.townId].RefreshVoteUI(true, vo.messageVo.count, vo.isCanVote, vo.messageVo.type);
            }
            else
            {
                LogUtil.Log_chq("不存在此投票城池id");
            }
        }
    }

    /// <summary>
    /// Clears one town's vote badge by passing zeros; runs when VoteData removes a vote.
    /// </summary>
    private void UpdateRemoveVote(int cityId)
    {
        if (dicTownId_View.ContainsKey(cityId))
        {
            dicTownId_View[cityId].RefreshVoteUI(false, 0, false, 0);
        }
        else
        {
            LogUtil.Log_chq("不存在此投票城池id");
        }
    }
    #endregion

    #region 城池奖励
    /// <summary>
    /// Runs every frame: each reward that has message data shows its remaining time on its town.
    /// </summary>
    private void RefreshAtkTownReward()
    {
        List<AtkTownRewardVo> vo = AtkTownRewardData.Ins.GetAtkTownList2();
        for (int i = 0; i < vo.Count; i++)
        {
            if (vo[i].messageVo != null)
            {
                if (dicTownId_View.ContainsKey(vo[i].messageVo.cityId))
                {
                    // Deadline is createTime plus the reward window. With a 600-second window and
                    // a reward created at 12:00:00, the deadline is 12:10:00 and the value passed
                    // is what GetDeltaTime returns for it.
                    int delTime = WorldData.Ins.GetDeltaTime(vo[i].messageVo.createTime.AddSeconds(atkTownRewardTime));
                    dicTownId_View[vo[i].messageVo.cityId].RefreshRewardUI(vo[i].rewardId, delTime);
                }
            }
            else
            {
                if (dicTownId_View.ContainsKey(vo[i].messageVo.cityId))
                {
                    dicTownId_View[vo[i].messageVo.cityId].RefreshRewardUI(vo[i].rewardId, 0);
                }
            }
        }
    }


    /// <summary>
    /// Draws all current rewards once when the map first opens, through the same path the update
    /// delegate uses.
    /// </summary>
    private void InitAtkCityAwardShow()
    {
        List<AtkTownRewardVo> vo = AtkTownRewardData.Ins.GetAtkTownList2();
        for (int i = 0; i < vo.Count; i++)
        {
            UpdateAtkCityAwardInfo(vo[i].rewardId);
        }
    }

    /// <summary>
    /// Handles one reward id from AtkTownRewardData; the town shows the full window first, and the
    /// next frame's RefreshAtkTownReward replaces that with the time left.
    /// </summary>
    private void UpdateAtkCityAwardInfo(long rewardId)
    {
        if (AtkTownRewardData.Ins.dicAtkTownRewardType_Vo.ContainsKey(rewardId))
        {
            AtkCityAwardInfoMessageVo vo = AtkTownRewardData.Ins.dicAtkTownRewardType_Vo[rewardId].messageVo;
            if (vo != null)
            {
                TownComponent com = null;
                if (dicTownId_View.TryGetValue(vo.cityId, out com))
                {
                    com.RefreshRewardUI(rewardId, atkTownRewardTime);
                }
            }
        }
        // The reward button is re-evaluated even when the id is unknown, so a removed reward still
        // hides it.
        RefreshAtkTownRewardBtnShow();
    }

    /// <summary>
    /// The button shows only while at least one reward exists; Reposition re-lays out grid_both so
    /// no gap is left beside the back-to-war button.
    /// </summary>
    public void RefreshAtkTownRewardBtnShow()
    {
        btn_reward.SetActive(AtkTownRewardData.Ins.GetAtkTownList2().Count > 0);
        grid_both.Reposition();
    }
    #endregion

    #region 商贸事件
    /// <summary>
    /// Sets each town's trade state from TradeData when the map opens; towns without a view are
    /// skipped.
    /// </summary>
    private void InitTradeShow()
    {
        List<TradeVo> vo = TradeData.Ins.GetTradeVoList();
        for (int i = 0; i < vo.Count; i++)
        {
            if (dicTownId_View.ContainsKey(vo[i].townId))
            {
                dicTownId_View[vo[i].townId].RefreshTrade(vo[i].tradeState);
            }
        }
    }

    /// <summary>
    /// Trade delegate handler: redraws one town from its current trade state, doing nothing if
    /// TradeData no longer has it.
    /// </summary>
    private void UpdateTownTrade(int cityId)
    {
        TradeVo vo = TradeData.Ins.GetTownTrade(cityId);
        if (vo != null)
        {
            if (dicTownId_View.ContainsKey(cityId))
            {
                dicTownId_View[cityId].RefreshTrade(vo.tradeState);
            }
        }
    }

    /// <summary>
    /// Resets a town to the no-trade state when its trade is removed.
    /// </summary>
    private void RemoveTownTrade(int cityId)
    {
        if (dicTownId_View.ContainsKey(cityId))
        {
            dicTownId_View[cityId].RefreshTrade(TradeState.NoTradeState);
        }
    }

    /// <summary>
    /// Runs every frame for the one town GetTradeingStateCityID returns (0 means none): shows the
    /// countdown to countDownEndTime and a progress bar filled as (max - remaining) / max, e.g. max
    /// 300 and 120 left gives 0.6.
    /// </summary>
    private void RefreshBussinessTradeProgress()
    {
        int cityId = TradeData.Ins.GetTradeingStateCityID();
        if (cityId != 0)
        {
            if (TradeData.Ins.dicTradeVo.ContainsKey(cityId))
            {
                CurConfigConfigVo curVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2303);
                if (curVo != null)
                {
                    int maxTime = GameUtil.IntParse(curVo.parameter);
                    TradeVo vo = TradeData.Ins.dicTradeVo[cityId];
                    int delTime = WorldData.Ins.GetDeltaTime(vo.countDownEndTime);
                    // Indexes the view without ContainsKey, so it relies on the trading town
                    // having a view.
                    dicTownId_View[cityId].pb_bussiness_time.SetActive(true);
                    dicTownId_View[cityId].lbl_bussiness_time.Text = GameUtil.GetTimeString(delTime);
                    dicTownId_View[cityId].pb_bussiness_time.SetValue((float)(maxTime - delTime) / (float)maxTime);
                    // Once the countdown reaches 0 the trade moves to CanTradeState or
                    // NoTradeState by isCanTrade, and the other trade towns leave the gray state.
                    if (delTime <= 0)
                    {
                        if (vo.isCanTrade)
                        {
                            TradeData.Ins.UpdateTradeVo(cityId, TradeState.CanTradeState);
                        }
                        else
                        {
                            TradeData.Ins.UpdateTradeVo(cityId, TradeState.NoTradeState);
                        }
                        RefreshTradeGray(cityId, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets every trade town except cityID to gray, or back to CanTradeState when isGray is false;
    /// the restore does not look at each town's earlier state.
    /// </summary>
    public void RefreshTradeGray(int cityID, bool isGray)
    {
        List<TradeVo> vo = TradeData.Ins.GetTradeVoList();
        for (int i = 0; i < vo.Count; i++)
        {
            if (vo[i].townId != cityID)
            {
                if (dicTownId_View.ContainsKey(vo[i].townId))
                {
                    if (dicTownId_View[vo[i].townId] != null)
                    {
                        if (isGray)
                        {
                            //贸易进行中设灰
                            dicTownId_View[vo[i].townId].RefreshTrade(TradeState.GrayState);
                        }
                        else
                        {
                            //贸易结束恢复状态
                            dicTownId_View[vo[i].townId].RefreshTrade(TradeState.CanTradeState);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 政务
    /// <summary>
    /// Runs every frame; when the elapsed time reaches the configured period, RefreshStartAffairUI
    /// rebuilds the affairs and resets the start stamp, so this fires once per period. With a
    /// period of 600 it fires at 600 and the count starts again.
    /// </summary>
    private void RefreshAgainStartAffair()
    {
        normalRefreshAffairAddTime = WorldData.Ins.GetDeltaTimeStart(WorldData.Ins.startNormalRefreshAffairTime);
        CurConfigConfigVo normalRefreshAffairVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2604);
        if (normalRefreshAffairVo != null)
        {
            int normalRefreshAffairMaxTime = GameUtil.IntParse(normalRefreshAffairVo.parameter);
            if (normalRefreshAffairAddTime >= normalRefreshAffairMaxTime)
            {
                RefreshStartAffairUI();
            }
        }
    }

    /// <summary>
    /// Ticks every running affair in goveAffProgressInfosList: remaining time is startTime plus the
    /// event's configured time, and the bar fills as (time - remaining) / time, e.g. 120 and 30
    /// left gives 0.75.
    /// </summary>
    private void RefreshGoveAffProgressInfo()
    {
        for (int j = 0; j < WorldData.Ins.goveAffProgressInfosList.Count; j++)
        {
            // ConfigManager.Get is used here without a null check, so every running gaId needs an
            // EventConfigVo.
            int maxTime = ConfigManager.Ins.Get<EventConfigVo>(WorldData.Ins.goveAffProgressInfosList[j].gaId).time;
            int delTime = WorldData.Ins.GetDeltaTime(WorldData.Ins.goveAffProgressInfosList[j].startTime.AddSeconds(maxTime));
            int cityId = WorldData.Ins.goveAffProgressInfosList[j].cityId;
            if (dicTownId_View.ContainsKey(cityId))
            {
                dicTownId_View[cityId].lbl_affairCountDown_time.Text = GameUtil.GetTimeString(delTime);
                dicTownId_View[cityId].pb_affairCountDown_time.SetValue((float)(maxTime - delTime) / (float)maxTime);
                // When DeleteAffairUI removes entry j, the next entry moves into index j and is
                // visited on the following frame instead.
                if (delTime <= 0)
                {
                    DeleteAffairUI(j);
                }
                else
                {
                    dicTownId_View[cityId].SetBtnAffairEventShow(true);
                    dicTownId_View[cityId].pb_affairCountDown_time.SetActive(true);
                    // The assistant icon marks affairs that were started automatically.
                    dicTownId_View[cityId].sp_assistant_icon.SetActive(WorldData.Ins.goveAffProgressInfosList[j].isAuto);
                }
            }
        }
    }

    /// <summary>
    /// Finishes the affair at index i: out-of-range indexes and towns with no affair data are
    /// ignored. Otherwise the entry is removed, the queue count goes down, a completion tip is
    /// shown, and the town's affair widgets are hidden.
    /// </summary>
    private void DeleteAffairUI(int i)
    {
        if (i < 0 || WorldData.Ins.goveAffProgressInfosList.Count <= i)
        {
            return;
        }
        int cityId = WorldData.Ins.goveAffProgressInfosList[i].cityId;
        TownVo vo = WorldData.Ins.GetTown(cityId);
        if (vo != null && vo.affairVo != null)
        {
            WorldData.Ins.goveAffProgressInfosList.RemoveAt(i);
            // affairQueueNumber is compared with the configured limit in RefreshAffairGrayState
            // and RefreshAutoAffair, so lowering it can ungray waiting affairs.
            WorldData.Ins.affairQueueNumber--;
            EventConfigVo evConfigVo = ConfigManager.Ins.Get<EventConfigVo>(vo.affairVo.gaId);
            if (evConfigVo != null)
            {
                // Affairs of type1 5 show one fixed tip; any other type shows tip 110 with "%s"
                // replaced by the event's name.
                if (evConfigVo.type1 == 5)
                {
                    TipsConfigVo tipsVo = ConfigManager.Ins.Get<TipsConfigVo>(107);
                    if (tipsVo != null)
                    {
                        MediatorManager.Ins.OpenTipsMediator(tipsVo.text);
                    }
                }
                else
                {
                    TipsConfigVo tipsVo = ConfigManager.Ins.Get<TipsConfigVo>(110);
                    if (tipsVo != null)
                    {
                        MediatorManager.Ins.OpenTipsMediator(tipsVo.text.Replace("%s", evConfigVo.name));
                    }
                }
            }
            // Clearing affairVo before RefreshAffairGrayState keeps this town out of the regray
            // pass.
            vo.affairVo = null;
            dicTownId_View[cityId].btn_affair_event.SetActive(false);
            dicTownId_View[cityId].pb_affairCountDown_time.SetActive(false);
            RefreshAffairGrayState();
            dicTownId_View[cityId].grid_btn.Reposition();
        }
    }

    /// <summary>
    /// Rebuilds affair offers: started affairs are redrawn as running, unstarted ones are dropped
    /// unless their event type1 is 5 or 6, and new offers are handed out. The start stamp is reset
    /// here so RefreshAgainStartAffair waits a full period again.
    /// </summary>
    public void RefreshStartAffairUI()
    {
        MediatorManager.Ins.GetBaseMediator<AffairEventInfoMediator>().Close();
        WorldData.Ins.startNormalRefreshAffairTime = Game.Ins.serverTime;
        List<TownVo> listOwnTown = WorldData.Ins.GetTownVoList();
        for (int i = 0; i < listOwnTown.Count; i++)
        {
            if (listOwnTown[i].affairVo != null)
            {
                if (listOwnTown[i].affairVo.isStart)
                {
                    // Direct indexing: every owned town with an affair must have a view.
                    dicTownId_View[listOwnTown[i].townId].RefreshAffairUI(listOwnTown[i].affairVo, true);
                }
                else
                {
                    EventConfigVo evConfigVo = ConfigManager.Ins.Get<EventConfigVo>(listOwnTown[i].affairVo.gaId);
                    if (evConfigVo != null)
                    {
                        if (evConfigVo.type1 != 5)
                        {
                            if (evConfigVo.type1 != 6)
                            {
                                TownVo doTownVo = WorldData.Ins.GetTownVo(listOwnTown[i].townId);
                                if (doTownVo != null)
                                {
                                    // Clearing the data and the view together keeps
                                    // TownVo.affairVo and the widget in step; type1 5 and 6 offers
                                    // are kept through the refresh.
                                    doTownVo.UpdateAffairInfo(null);
                                }
                                dicTownId_View[listOwnTown[i].townId].RefreshAffairUI(null);
                            }
                        }
                    }
                }
            }
        }
        // Offers pair the two lists by index, so the number handed out is the smaller count. With
        // 3 event ids and 5 free towns, the first 3 towns get one offer each.
        List<int> listGaId = WorldData.Ins.FindAffairId();
        List<int> listTown = WorldData.Ins.FindAllocationTowns();
        if (listGaId.Count < listTown.Count)
        {
            for (int i = 0; i < listGaId.Count; i++)
            {
                // A fresh offer is not started; it takes the event id and, if the town exists, the
                // town's id and a reward number.
                GoveAffProgressInfoMessageVo vo = new GoveAffProgressInfoMessageVo();
                vo.gaId = listGaId[i];
                TownVo doTownVo = WorldData.Ins.GetTownVo(listTown[i]);
                if (doTownVo != null)
                {
                    doTownVo.UpdateAffairInfo(vo);
                    vo.cityId = doTownVo.townId;
                    vo.rewardNumber = 0;
                    EventConfigVo evConfigVo = ConfigManager.Ins.Get<EventConfigVo>(vo.gaId);
                    if (evConfigVo != null)
                    {
                        int type2 = evConfigVo.type2;
                        if (type2 == 2 || type2 == 3)
                        {
                            // For type2 2 or 3, Next(0, Count) picks an index from 0 to Count - 1,
                            // so a list of [10, 20, 30] gives one of those three values.
                            System.Random ran = new System.Random();
                            int n = ran.Next(0, evConfigVo.reward_numList.Count);
                            vo.rewardNumber = evConfigVo.reward_numList[n];
                        }
                    }
                }
                if (dicTownId_View.ContainsKey(listTown[i]))
                {
                    dicTownId_View[listTown[i]].RefreshAffairUI(vo);
                }
            }
        }
        else
        {
            for (int i = 0; i < listTown.Count; i++)
            {
                GoveAffProgressInfoMessageVo vo = new GoveAffProgressInfoMessageVo();
                vo.gaId = listGaId[i];
                TownVo doTownVo = WorldData.Ins.GetTownVo(listTown[i]);
                if (doTownVo != null)
                {
                    doTownVo.UpdateAffairInfo(vo);
                    vo.cityId = doTownVo.townId;
                    vo.rewardNumber = 0;
                    EventConfigVo evConfigVo = ConfigManager.Ins.Get<EventConfigVo>(vo.gaId);
                    if (evConfigVo != null)
                    {
                        int type2 = evConfigVo.type2;
                        if (type2 == 2 || type2 == 3)
                        {
                            System.Random ran = new System.Random();
                            int n = ran.Next(0, evConfigVo.reward_numList.Count);
                            vo.rewardNumber = evConfigVo.reward_numList[n];
                        }
                    }
                }
                if (dicTownId_View.ContainsKey(listTown[i]))
                {
                    dicTownId_View[listTown[i]].RefreshAffairUI(vo);
                }
            }
        }
        // After the new offers exist, auto-execution may start one, and the gray state is redone
        // for the current queue count.
        StairAutoAffair();
        RefreshAffairGrayState();
    }

    /// <summary>
    /// Starting an affair changes the queue count, so only the gray state needs redrawing.
    /// </summary>
    private void UpdateExecGA(ExecGAMessageVo messageVo)
    {
        RefreshAffairGrayState();
    }

    /// <summary>
    /// With the queue count at or above the configured limit, every own town's unstarted affair is
    /// grayed; below it, every own town with an affair is ungrayed. With a limit of 3 and 3 queued,
    /// offers go gray.
    /// </summary>
    public void RefreshAffairGrayState()
    {
        CurConfigConfigVo tempConVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2605);
        if (tempConVo != null)
        {
            if (WorldData.Ins.affairQueueNumber >= GameUtil.IntParse(tempConVo.parameter))
            {
                List<int> cityList = WorldData.Ins.GetMyTampTown();
                for (int i = 0; i < cityList.Count; i++)
                {
                    TownVo vo = WorldData.Ins.GetTownVo(cityList[i]);
                    if (vo != null)
                    {
                        GoveAffProgressInfoMessageVo affVo = vo.affairVo;
                        if (affVo != null && !affVo.isStart)
                        {
                            dicTownId_View[cityList[i]].RefreshAffairGray(true);
                        }
                    }
                }
            }
            else
            {
                List<int> cityList = WorldData.Ins.GetMyTampTown();
                for (int i = 0; i < cityList.Count; i++)
                {
                    TownVo vo = WorldData.Ins.GetTownVo(cityList[i]);
                    if (vo != null)
                    {
                        GoveAffProgressInfoMessageVo affVo = vo.affairVo;
                        if (affVo != null)
                        {
                            dicTownId_View[cityList[i]].RefreshAffairGray(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends an automatic start only when privilege tab 1 is open, auto mode is not already
    /// running, the event config and limit exist, the queue is below the limit, and the event's
    /// type2 is switched on in dicOpenAffairType; the last argument marks the start as automatic.
    /// </summary>
    private void RefreshAutoAffair(GoveAffProgressInfoMessageVo affairVo)        //刷新政务处是否执行
    {
        if (PrivilegeAssistantData.Ins.dicOpenPrivilegeTab.ContainsKey(1))
        {
            if (PrivilegeAssistantData.Ins.dicOpenPrivilegeTab[1])
            {
                if (!WorldData.Ins.isAutoState)
                {
                    if (affairVo != null)
                    {
                        EventConfigVo configData = ConfigManager.Ins.Get<EventConfigVo>(affairVo.gaId);
                        if (configData != null)
                        {
                            CurConfigConfigVo affMaxNumberVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2605);
                            if (affMaxNumberVo != null)
                            {
                                if (WorldData.Ins.affairQueueNumber < GameUtil.IntParse(affMaxNumberVo.parameter))
                                {
                                    if (PrivilegeAssistantData.Ins.dicOpenAffairType.ContainsKey(configData.type2))
                                    {
                                        if (PrivilegeAssistantData.Ins.dicOpenAffairType[configData.type2])
                                        {
                                            WorldData.Ins.SendExecGA(affairVo.gaId, affairVo.cityId, affairVo.rewardNumber, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Also bound to OpenPrivilegeTabDelegate, so switching the assistant tab can start the affair
    /// WorldData picks at once.
    /// </summary>
    public void StairAutoAffair()
    {
        if (!WorldData.Ins.isAutoState)
        {
            GoveAffProgressInfoMessageVo affairVo = WorldData.Ins.GetAutoAffairVo();
            if (affairVo != null)
            {
                RefreshAutoAffair(affairVo);
            }
        }
    }
    #endregion

    #region 领土
    /// <summary>
    /// When the player's manor city has a view, records it as curFiefTownId and marks it; without
    /// role data it only logs.
    /// </summary>
    private void RefreshInitFiefUI()
    {
        TownComponent tempCity = null;
        if (RoleData.Ins.GetCurRole() != null)
        {
            if (dicTownId_View.TryGetValue(RoleData.Ins.GetCurRole().manorCityId, out tempCity))
            {
                WorldData.Ins.curFiefTownId = RoleData.Ins.GetCurRole().manorCityId;
                tempCity.RefreshFiefUI();
            }
        }
        else
        {
            LogUtil.Log_chq("找不到当前玩家信息");
        }
    }

    /// <summary>
    /// manorCityId -1 means the player holds no manor now, so the town stored in curFiefTownId is
    /// redrawn with RefreshFiefUI(true).
    /// </summary>
    public void UpdateFiefBtnShow()
    {
        if (RoleData.Ins.GetCurRole() != null)
        {
            if (RoleData.Ins.GetCurRole().manorCityId == -1)
            {
                if (dicTownId_View.ContainsKey(WorldData.Ins.curFiefTownId))
                {
                    dicTownId_View[WorldData.Ins.curFiefTownId].RefreshFiefUI(true);
                }
            }
        }
    }

    /// <summary>
    /// True restores the normal map: the button container, menu, exploits panel and arena button
    /// show and the back-to-war button is re-checked. False is fief selection: those are hidden and
    /// only the return button stays. Both branches set NormalState.
    /// </summary>
    public void ControlShowByFiefState(bool isShow)
    {
        go_btn_contain.SetActive(isShow);
        btn_return.SetActive(!isShow);
        if (isShow)
        {
            MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().Open();
            MediatorManager.Ins.GetBaseMediator<MenuMediator>().Open();
            WorldData.Ins.curWorldMapState = WorldMapState.NormalState;
            MediatorManager.Ins.GetBaseMediator<MainMediator>().SetBtnArenaShow(true);
            CheckCanBackWar();
        }
        else
        {
            MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().Close();
            MediatorManager.Ins.GetBaseMediator<MenuMediator>().Close();
            WorldData.Ins.curWorldMapState = WorldMapState.NormalState;
            MediatorManager.Ins.GetBaseMediator<MainMediator>().SetBtnArenaShow(false);
            btn_back_war.SetActive(false);
        }

    }

    /// <summary>
    /// Draws which towns the player may choose as fief. Every icon and marker is reset first, then
    /// towns in the message are re-enabled when the player may change (no castellan, or castellan
    /// of lower level) or apply (deputy empty or of lower level). With role level 30, castellan 35
    /// and deputy 25, the town offers apply.
    /// </summary>
    private void UpdateCityChangeApplyState(List<CityInfoMessageVo> messageList)
    {
        foreach (TownComponent vo in dicTownId_View.Values)		// 将所有的城池设为不可点击
        {
            vo.btn_twon_icon.SetEnable(false);
            vo.sp_change.SetActive(false);
            vo.sp_apply.SetActive(false);
            vo.lbl_isCastellan.SetActive(false);
        }
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        if (role == null) { return; }
        int myCityId = role.manorCityId;
        // Official positions 5 and 6 consider every town in the message; other positions go
        // through the filtered branch below.
        if (role.officialPosition == 5 || role.officialPosition == 6)
        {
            for (int i = 0; i < messageList.Count; i++)
            {
                TownVo townvo = WorldData.Ins.GetTown(messageList[i].cityid);
                if (townvo != null)
                {
                    if (townvo.messageVo != null)
                    {
                        // Towns with status 4 stay disabled.
                        if (townvo.messageVo.status != 4)
                        {
                            dicTownId_View[messageList[i].cityid].lbl_isCastellan.SetActive(true);
                            if (messageList[i].castellanRoleId == -1)
                            {
                                dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                dicTownId_View[messageList[i].cityid].sp_change.SetActive(true);
                                dicTownId_View[messageList[i].cityid].sp_apply.SetActive(false);
                                dicTownId_View[messageList[i].cityid].lbl_isCastellan.Text = Language.GetTextByLanguageId(222);
                                dicTownId_View[messageList[i].cityid].lbl_Castellan_lv.SetActive(false);
                            }
                            else
                            {
                                dicTownId_View[messageList[i].cityid].lbl_isCastellan.Text = messageList[i].castellanRolename;
                                dicTownId_View[messageList[i].cityid].lbl_Castellan_lv.SetActive(true);
                                dicTownId_View[messageList[i].cityid].lbl_Castellan_lv.Text = messageList[i].castellanRoleLevel.ToString();
                                if (messageList[i].castellanRoleLevel < role.level)
                                {
                                    dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                    dicTownId_View[messageList[i].cityid].sp_change.SetActive(true);
                                    dicTownId_View[messageList[i].cityid].sp_apply.SetActive(false);
                                }
                                else
                                {
                                    if (messageList[i].deputyCastellanRoleId == -1)
                                    {
                                        dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                        dicTownId_View[messageList[i].cityid].sp_apply.SetActive(true);
                                        dicTownId_View[messageList[i].cityid].sp_change.SetActive(false);
                                    }
                                    else if (messageList[i].deputyCastellanRoleLevel < role.level)
                                    {
                                        dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                        dicTownId_View[messageList[i].cityid].sp_apply.SetActive(true);
                                        dicTownId_View[messageList[i].cityid].sp_change.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                }
            }


        }
        else
        {
            // Without the player's own town data the limit is 4, so only towns with towntap up to
            // 4 pass the filter.
            int myTampNu = 4;
            TownVo mytown = WorldData.Ins.GetTown(myCityId);
            if (mytown != null && mytown.messageVo != null)
            {
                myTampNu = mytown.messageVo.towntap;
            }
            for (int i = 0; i < messageList.Count; i++)
            {
                TownVo townvo = WorldData.Ins.GetTownVo(messageList[i].cityid);
                // Towns with a higher towntap than the player's own town are skipped.
                if (townvo != null && townvo.messageVo != null && townvo.messageVo.towntap > myTampNu)
                {
                    continue;
                }
                if (townvo != null)
                {
                    if (townvo.messageVo != null)
                    {
                        if (townvo.messageVo.status != 4)
                        {
                            // The player's own manor town is not offered.
                            if (myCityId != messageList[i].cityid)
                            {
                                dicTownId_View[messageList[i].cityid].lbl_isCastellan.SetActive(true);
                                if (messageList[i].castellanRoleId == -1)
                                {
                                    dicTownId_View[messageList[i].cityid].lbl_isCastellan.Text = Language.GetTextByLanguageId(222);
                                    dicTownId_View[messageList[i].cityid].lbl_Castellan_lv.SetActive(false);
                                    dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                    dicTownId_View[messageList[i].cityid].sp_change.SetActive(true);
                                    dicTownId_View[messageList[i].cityid].sp_apply.SetActive(false);
                                }
                                else
                                {
                                    dicTownId_View[messageList[i].cityid].lbl_isCastellan.Text = messageList[i].castellanRolename;
                                    dicTownId_View[messageList[i].cityid].lbl_Castellan_lv.SetActive(true);
                                    dicTownId_View[messageList[i].cityid].lbl_Castellan_lv.Text = messageList[i].castellanRoleLevel.ToString();
                                    if (messageList[i].castellanRoleLevel < role.level)
                                    {
                                        dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                        dicTownId_View[messageList[i].cityid].sp_change.SetActive(true);
                                        dicTownId_View[messageList[i].cityid].sp_apply.SetActive(false);
                                    }
                                    else
                                    {
                                        if (messageList[i].deputyCastellanRoleId == -1)
                                        {
                                            dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                            dicTownId_View[messageList[i].cityid].sp_apply.SetActive(true);
                                            dicTownId_View[messageList[i].cityid].sp_change.SetActive(false);
                                        }
                                        else if (messageList[i].deputyCastellanRoleLevel < role.level)
                                        {
                                            dicTownId_View[messageList[i].cityid].btn_twon_icon.SetEnable(true);
                                            dicTownId_View[messageList[i].cityid].sp_apply.SetActive(true);
                                            dicTownId_View[messageList[i].cityid].sp_change.SetActive(false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Manor change handler: the previous fief town is redrawn first, then the new manor becomes
    /// curFiefTownId and is marked, and the map leaves fief selection mode.
    /// </summary>
    private void UpdateTackManorInfo()
    {
        if (dicTownId_View.ContainsKey(WorldData.Ins.curFiefTownId))
        {
            dicTownId_View[WorldData.Ins.curFiefTownId].RefreshFiefUI(true);
        }
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        if (vo != null)
        {
            int cityId = vo.manorCityId;
            TownComponent tempCity = null;
            {
                if (dicTownId_View.TryGetValue(cityId, out tempCity))
                {
                    WorldData.Ins.curFiefTownId = cityId;
                    tempCity.RefreshFiefUI();
                }
            }
            ControlShowByFiefState(true);
        }
    }

    /// <summary>
    /// Centres the view on a town: the icon's grandparent local position is taken as the town's
    /// place on the map, ControlViewCenter turns it into a map offset, and only the target is set,
    /// so MoveToTargetPos eases there over the next frames.
    /// </summary>
    public void SetMapPos(int cityID, DirectArrowState state = DirectArrowState.None)
    {
        if (dicTownId_View.ContainsKey(cityID))
        {
            Vector2 pos = dicTownId_View[cityID].btn_twon_icon.tf.parent.parent.localPosition;
            Vector2 relaPos = WorldData.Ins.ControlViewCenter(pos);
            WorldData.Ins.targetMapPos = relaPos;
            dicTownId_View[cityID].ControlDirectArrowShowByState(state);
        }
    }
    /// <summary>
    /// Same as SetMapPos but adds offest to the town position before centring.
    /// </summary>
    public void MSetMapPos(int cityID, Vector3 offest, DirectArrowState state = DirectArrowState.None)
    {
        if (dicTownId_View.ContainsKey(cityID))
        {
            Vector2 pos = dicTownId_View[cityID].btn_twon_icon.tf.parent.parent.localPosition + offest;
            Vector2 relaPos = WorldData.Ins.ControlViewCenter(pos);
            WorldData.Ins.targetMapPos = relaPos;
            dicTownId_View[cityID].ControlDirectArrowShowByState(state);
        }
    }
    /// <summary>
    /// Moves the map 2 percent of the way toward pos straight away and leaves the rest to
    /// MoveToTargetPos.
    /// </summary>
    public void SetMapPos(Vector2 pos)
    {
        go_map_offset.Position = Vector3.Slerp(go_map_offset.Position, pos, 0.02f);
        WorldData.Ins.targetMapPos = pos;
    }

    /// <summary>
    /// Eases 30 percent of the remaining way each frame: 100 units away leaves 70, then 49, and so
    /// on. Once curMapPos is within 1 unit of the target it snaps exactly, so the map settles.
    /// </summary>
    public void MoveToTargetPos()
    {
        if (Vector2.Distance(WorldData.Ins.curMapPos, WorldData.Ins.targetMapPos) > 1)
        {
            go_map_offset.Position = Vector3.Lerp(go_map_offset.Position, WorldData.Ins.targetMapPos, 0.3f);
            WorldData.Ins.curMapPos = go_map_offset.Position;
        }
        else
        {
            go_map_offset.Position = WorldData.Ins.targetMapPos;
            WorldData.Ins.curMapPos = WorldData.Ins.targetMapPos;
        }
    }
    #endregion

    #region 民征
    /// <summary>
    /// Gather-event countdown, ticked by frame time. In states 1 and 2 the button shows with the
    /// time left while it is above 0 and hides at 0; at 0 in state 2, and in any other state, the
    /// gather panel is also closed. Nothing happens without event data.
    /// </summary>
    private void RefreshInteralState(float deltaTime)
    {
        if (InteralRefreshData.Ins.getGAGatherEventMessageVo != null)
        {
            if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 1)
            {
                if (interalRefreshTime > 0)
                {
                    // The label shows the value before this frame's subtraction, truncated to
                    // whole seconds.
                    lbl_refresh_time.Text = GameUtil.GetTimeStringFilterHour((int)interalRefreshTime);
                    interalRefreshTime -= deltaTime;
                    btn_integer_refresh.SetActive(true);
                    MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().UpdaterMerit();
                }
                else
                {
                    btn_integer_refresh.SetActive(false);
                }
            }
            else if (InteralRefreshData.Ins.getGAGatherEventMessageVo.state == 2)
            {
                if (interalRefreshTime > 0)
                {
                    lbl_refresh_time.Text = GameUtil.GetTimeStringFilterHour((int)interalRefreshTime);
                    interalRefreshTime -= deltaTime;
                    btn_integer_refresh.SetActive(true);
                    MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().UpdaterMerit();
                }
                else
                {
                    btn_integer_refresh.SetActive(false);
                    MediatorManager.Ins.GetBaseMediator<InteralRefreshMediator>().CloseCurUI();
                }
            }
            else
            {
                btn_integer_refresh.SetActive(false);
                MediatorManager.Ins.GetBaseMediator<InteralRefreshMediator>().CloseCurUI();
            }
        }
    }

    public void RefreshRedPointShow(bool isShow)
    {
        sp_red_point.SetActive(isShow);
    }

    /// <summary>
    /// Gather event data changed: the red point is cleared first, then shown again only where the
    /// player has something to do. State 0 removes the gather affair, state 1 restarts the
    /// countdown and offers the call-worker affair to non-officials, state 2 restarts the countdown
    /// and offers the gather affair.
    /// </summary>
    private void UpdateGetGAGatherEvent()
    {
        RefreshRedPointShow(false);
        GetGAGatherEventMessageVo gaVo = InteralRefreshData.Ins.getGAGatherEventMessageVo;
        if (gaVo == null)
            return;
        if (gaVo.state == 0)
        {
            HideInteralAffair();
        }
        else if (gaVo.state == 1)
        {
            interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalRefreshCallWorker));
            if (!gaVo.isExec)
            {
                RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                if (roleVo != null)
                {
                    RefreshInteralAffairUI(LittleType.CallWorker);
                    // Positions 1 and 2 get no red point for the call-worker step.
                    if (roleVo.officialPosition != 1 && roleVo.officialPosition != 2)
                    {
                        RefreshRedPointShow(true);
                    }
                }
            }
        }
        else if (gaVo.state == 2)
        {
            RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
            interalRefreshTime = WorldData.Ins.GetDeltaTime(InteralRefreshData.Ins.getGAGatherEventMessageVo.stateChangedTime.AddSeconds(interalRefreshCollected));
            // Positions 1 and 2 see the gather affair until it is executed, plus a red point if
            // any applicant outside positions 1 and 2 is still at state 0.
            if (RoleData.Ins.GetCurRole().officialPosition == 1 || RoleData.Ins.GetCurRole().officialPosition == 2)
            {
                if (!gaVo.isExec)
                {
                    HideInteralAffair();
                    RefreshInteralAffairUI((LittleType)InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType);
                    RefreshRedPointShow(true);
                }
                List<GAGatherApplyInfoMessageVo> list = InteralRefreshData.Ins.GetGAGatherApplyInfoListBySort();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].office != 1 && list[i].office != 2 && list[i].state == 0)
                    {
                        RefreshRedPointShow(true);
                        break;
                    }
                }
            }
            else
            {
                // Other players see the gather affair only when their own application in the
                // sorted list has state 1 and the event is not yet executed.
                HideInteralAffair();
                List<GAGatherApplyInfoMessageVo> list = InteralRefreshData.Ins.GetGAGatherApplyInfoListBySort();
                if (list.Count != 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (RoleData.Ins.GetCurRole().roleid == list[i].roleId)
                        {
                            if (list[i].state == 1)
                            {
                                if (!gaVo.isExec)
                                {
                                    RefreshInteralAffairUI((LittleType)InteralRefreshData.Ins.getGAGatherEventMessageVo.gatherType);
                                    RefreshRedPointShow(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        RefreshInteralTextState();
    }

    /// <summary>
    /// Removes the gather affair from the town FindKindCityByCamp returns: hides its affair button,
    /// drops that town's entries from goveAffProgressInfosList and clears the town's affair data.
    /// </summary>
    public void HideInteralAffair()
    {
        int cityId = WorldData.Ins.FindKindCityByCamp();
        if (dicTownId_View.ContainsKey(cityId))
        {
            dicTownId_View[cityId].SetBtnAffairEventShow(false);
            dicTownId_View[cityId].grid_btn.Reposition();
            for (int j = 0; j < WorldData.Ins.goveAffProgressInfosList.Count; j++)
            {
                if (WorldData.Ins.goveAffProgressInfosList[j].cityId == cityId)
                {
                    WorldData.Ins.goveAffProgressInfosList.RemoveAt(j);
                }
            }
        }
        TownVo doTownVo = WorldData.Ins.GetTownVo(cityId);
        if (doTownVo != null)
        {
            doTownVo.UpdateAffairInfo(null);
        }
    }
    /// <summary>
    /// 刷新民征政务
    /// </summary>
    public void RefreshInteralAffairUI(LittleType littleType)
    {
        // Returns at once when the window is not open.
        if (isNoOpen) { return; }
        // FindAffairEventID returns 0 when no affair fits the type, and FindKindCityByCamp returns
        // 0 when no town is free; each case only logs.
        int walkWorkId = WorldData.Ins.FindAffairEventID(littleType);
        if (walkWorkId == 0)
        {
            LogUtil.Log_chq("找不到召集民工的政务ID");
        }
        else
        {
            int cityId = WorldData.Ins.FindKindCityByCamp();
            if (cityId == 0)
            {
                LogUtil.Log_chq("没有空闲的城池ID");
            }
            else
            {

                // The call-worker offer is skipped for positions 1 and 2 and for a player already
                // in dicGAGatherApplyInfo; otherwise a not-started offer is placed on the town and
                // may start at once through RefreshAutoAffair.
                if (littleType == LittleType.CallWorker)
                {
                    if (RoleData.Ins.GetCurRole().officialPosition == 1 || RoleData.Ins.GetCurRole().officialPosition == 2)
                    {
                        return;
                    }
                    RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                    if (roleVo != null)
                    {
                        if (InteralRefreshData.Ins.dicGAGatherApplyInfo.ContainsKey(roleVo.roleid))
                        {
                            return;
                        }
                        else
                        {
                            GoveAffProgressInfoMessageVo tempVo = new GoveAffProgressInfoMessageVo();			//创建临时数据给到政务UI
                            tempVo.gaId = walkWorkId;
                            tempVo.cityId = cityId;
                            tempVo.isStart = false;
                            TownVo tempVo2 = WorldData.Ins.GetTownVo(cityId);
                            if (tempVo2 != null)
                            {
                                tempVo2.UpdateAffairInfo(tempVo);
                            }
                            if (dicTownId_View.ContainsKey(cityId))					//最后刷新政务页面
                            {
                                dicTownId_View[cityId].RefreshAffairUI(tempVo);
                            }
                            RefreshAutoAffair(tempVo);
                        }
                    }
                }
                else if (littleType == LittleType.BigGet || littleType == LittleType.MarbleMining)
                {
                    // Gather offers are skipped only when the player's own application has state
                    // 2; they are never started automatically here.
                    RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
                    if (roleVo != null)
                    {
                        if (InteralRefreshData.Ins.dicGAGatherApplyInfo.ContainsKey(roleVo.roleid))
                        {
                            GAGatherApplyInfoMessageVo vo = InteralRefreshData.Ins.dicGAGatherApplyInfo[roleVo.roleid];
                            if (vo.state == 2)
                            {
                                return;
                            }
                        }
                        GoveAffProgressInfoMessageVo tempVo = new GoveAffProgressInfoMessageVo();			//创建临时数据给到政务UI
                        tempVo.gaId = walkWorkId;
                        tempVo.cityId = cityId;
                        tempVo.isStart = false;
                        TownVo tempVo2 = WorldData.Ins.GetTownVo(cityId);
                        if (tempVo2 != null)
                        {
                            tempVo2.UpdateAffairInfo(tempVo);
                        }
                        if (dicTownId_View.ContainsKey(cityId))					//最后刷新政务页面
                        {
                            dicTownId_View[cityId].RefreshAffairUI(tempVo);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the gather button's icon, name and state text. Only gatherType 10 and 11 change the
    /// icon and name; other types keep what was shown before. Positions 1 and 2 see the phase text;
    /// other players also see their queue order in state 1 or their own approved state in state 2.
    /// </summary>
    public void RefreshInteralTextState()
    {
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        GetGAGatherEventMessageVo gaVo = InteralRefreshData.Ins.getGAGatherEventMessageVo;
        if (gaVo == null || vo == null)
        {
            LogUtil.Log_chq("正点刷新的数据或者角色数据为空");
            return;
        }
        if (gaVo.gatherType == 10)
        {
            btn_integer_refresh.SetActive(true);
            sp_refresh_type.SetSpriteName("icon_zw_0013_01");
            lbl_refresh_name.Text = Language.GetTextByLanguageId(215);
        }
        else if (gaVo.gatherType == 11)
        {
            btn_integer_refresh.SetActive(true);
            sp_refresh_type.SetSpriteName("icon_zw_0012_01");
            lbl_refresh_name.Text = Language.GetTextByLanguageId(216);
        }
        int resourceCount = InteralRefreshData.Ins.GAGatherResourceCount;
        // In state 2 the text depends on GAGatherResourceCount: 218 when it is 0, 219 otherwise.
        if (vo.officialPosition == 1 || vo.officialPosition == 2)
        {
            if (gaVo.state == 1)
            {
                lbl_refresh_state.Text = Language.GetTextByLanguageId(217);
            }
            else if (gaVo.state == 2)
            {
                if (resourceCount == 0)
                {
                    lbl_refresh_state.Text = Language.GetTextByLanguageId(218);
                }
                else
                {
                    lbl_refresh_state.Text = Language.GetTextByLanguageId(219);
                }
            }
        }
        else
        {
            if (gaVo.state == 1)
            {
                lbl_refresh_state.Text = Language.GetTextByLanguageId(217);
                List<GAGatherApplyInfoMessageVo> list = InteralRefreshData.Ins.GetGAGatherApplyInfoListBySort();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].roleId == RoleData.Ins.GetCurRole().roleid)
                    {
                        // Shows the player's place in the sorted list, e.g. order 3 gives the
                        // caption for 220 followed by ":3".
                        lbl_refresh_state.Text = Language.GetTextByLanguageId(220) + ":" + list[i].order;
                        break;
                    }
                }
            }
            else if (gaVo.state == 2)
            {
                if (resourceCount == 0)
                {
                    lbl_refresh_state.Text = Language.GetTextByLanguageId(218);
                }
                else
                {
                    lbl_refresh_state.Text = Language.GetTextByLanguageId(219);
                    List<GAGatherApplyInfoMessageVo> list = InteralRefreshData.Ins.GetGAGatherApplyInfoListBySort();
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].roleId == RoleData.Ins.GetCurRole().roleid)
                        {
                            if (list[i].state == 1)
                            {
                                lbl_refresh_state.Text = Language.GetTextByLanguageId(221);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the gather button's height by slot number in steps of 45: 0 gives 90, 1 gives 45, 2
    /// gives 0, 3 gives -45; other numbers keep the current height. Nothing happens before init.
    /// </summary>
    public void ResetInteralPos(int number)
    {
        if (!isInit)
        {
            return;
        }
        if (number == 0)
        {
            btn_integer_refresh.tf.localPosition = new Vector3(btn_integer_refresh.tf.localPosition.x, 90, 0);
        }
        else if (number == 1)
        {
            btn_integer_refresh.tf.localPosition = new Vector3(btn_integer_refresh.tf.localPosition.x, 45, 0);
        }
        else if (number == 2)
        {
            btn_integer_refresh.tf.localPosition = new Vector3(btn_integer_refresh.tf.localPosition.x, 0, 0);
        }
        else if (number == 3)
        {
            btn_integer_refresh.tf.localPosition = new Vector3(btn_integer_refresh.tf.localPosition.x, -45, 0);
        }
        MeritMessageVo vo = MilitaryExploitsData.Ins.curMeritMessageVoInfo;
        if (vo != null)
        {
            // Needed merit is the merit level's config number times the level's military value,
            // e.g. 1.5 times 200 gives 300; reaching it puts the button back at 90 whatever slot
            // was passed.
            float meritCofig = ConfigManager.Ins.Get<MilitaryConfigVo>(vo.meritLevel).number;
            if (RoleData.Ins.GetCurRole() != null)
            {
                PlayersLevelConfigVo vo1 = ConfigManager.Ins.Get<PlayersLevelConfigVo>(RoleData.Ins.GetCurRole().level);		// 玩家升级配置文件
                if (vo1 != null)
                {
                    int militaryExp = vo1.military;
                    float curMerit = meritCofig * militaryExp;
                    if (vo.levelMerirt >= curMerit)
                    {
                        btn_integer_refresh.tf.localPosition = new Vector3(btn_integer_refresh.tf.localPosition.x, 90, 0);
                    }
                }
            }
        }
    }
    #endregion

    #region 联盟
    /// <summary>
    /// Alliance data changed. With state 0 the flag and fire effect are shown and the counter reads
    /// owned towns over the configured maximum; states 1 to 3 draw the alliance pair, and the weak
    /// button is shown only in state 2. A pending state change opens the alliance tip, and every
    /// town's war state is redrawn.
    /// </summary>
    public void RefreshAllianceUI()
    {
        AllianceVo vo = AllianceData.Ins.curAlliance_Vo;
        if (vo.state == 0)		// 无联盟
        {
            lbl_alliance_state.Text = Language.GetTextByLanguageId(223);
            btn_weak.SetActive(false);
            sprite_normal_flag.SetSpriteName("icon_lm_0005_01");
            sprite_normal_flag.Size = new Vector2(50, 50);
            int maxNumber = -1;
            CurConfigConfigVo territoryVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2700);
            if (territoryVo != null)
            {
                // maxNumber stays -1 when the config entry is missing, while int.TryParse sets it
                // to 0 when the parameter is not a number.
                int.TryParse(territoryVo.parameter, out maxNumber);
            }
            lbl_nation_num.Text = WorldData.Ins.GetMyTampTown().Count + "/" + maxNumber;
            // A Unity object destroyed by RefreshAllianceState compares equal to null, so the fire
            // effect is created again after returning to state 0.
            if (obj_alliance_effect == null)
            {
                //特效设置
                obj_alliance_effect = Singleton<EffectManager>.Ins.AddUiEffect("lianmeng_huo", sprite_normal_flag.tf, sprite_normal_flag.GetWidget(), false);
            }
        }
        else if (vo.state == 1)	// 敌对联盟
        {
            btn_weak.SetActive(false);
            // Pairs with other than two camps leave the label and flag as they were.
            if (vo.allianceCamps.Count == 2)
            {
                RefreshAllianceState(vo.allianceCamps[0], vo.allianceCamps[1]);
            }
        }
        else if (vo.state == 2)	//衰弱联盟
        {
            btn_weak.SetActive(true);
            if (vo.allianceCamps.Count == 2)
            {
                RefreshAllianceState(vo.allianceCamps[0], vo.allianceCamps[1]);
            }

        }
        else if (vo.state == 3)	//破坏联盟
        {
            btn_weak.SetActive(false);
            if (vo.allianceCamps.Count == 2)
            {
                RefreshAllianceState(vo.allianceCamps[0], vo.allianceCamps[1]);
            }
        }
        if (vo.curState != vo.refreshNextState)
        {
            MediatorManager.Ins.GetBaseMediator<AllianceTipMediator>().Open();
        }
        UpdateCountryWar();
    }

    /// <summary>
    /// Recomputes the territory counter. Without an alliance it is own-camp towns over one
    /// configured value. With one, R comes from a second entry: the camp outside the pair shows its
    /// towns over total towns minus R, and allied players show both allied camps' towns over R.
    /// </summary>
    public void RefreshAllianceNumChange()
    {
        CurConfigConfigVo territoryVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2700);
        if (territoryVo != null)
        {
            int resultNumber = GameUtil.IntParse(territoryVo.parameter);
            AllianceVo vo = AllianceData.Ins.curAlliance_Vo;
            if (vo != null)
            {
                if (vo.state == 0)
                {
                    lbl_nation_num.Text = WorldData.Ins.GetMyTampTown().Count + "/" + resultNumber;
                }
                else
                {
                    CurConfigConfigVo territoryNumberVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2701);
                    if (territoryNumberVo != null)
                    {
                        resultNumber = GameUtil.IntParse(territoryNumberVo.parameter);
                        List<TownVo> list = WorldData.Ins.GetTownVoList();
                        List<int> list1 = WorldData.Ins.GetTownListByCamp(1);
                        List<int> list2 = WorldData.Ins.GetTownListByCamp(2);
                        List<int> list3 = WorldData.Ins.GetTownListByCamp(3);

                        if (vo.allianceCamps[0] == 1 && vo.allianceCamps[1] == 2)
                        {
                            if (RoleData.Ins.GetCurRole().camp == 3)
                            {
                                // Example: allies 1 and 2, 30 towns in total, R 20, and a camp-3
                                // player whose camp holds 8 towns sees "8/10".
                                lbl_nation_num.Text = list3.Count + "/" + (list.Count - resultNumber);
                            }
                            else
                            {
                                // The two counts are added as integers before the string is built,
                                // so 12 and 6 give "18/20" rather than "126/20".
                                lbl_nation_num.Text = list1.Count + list2.Count + "/" + resultNumber;
                            }
                        }
                        else if (vo.allianceCamps[0] == 2 && vo.allianceCamps[1] == 1)
                        {
                            if (RoleData.Ins.GetCurRole().camp == 3)
                            {
                                lbl_nation_num.Text = list3.Count + "/" + (list.Count - resultNumber);
                            }
                            else
                            {
                                lbl_nation_num.Text = list1.Count + list2.Count + "/" + resultNumber;
                            }
                        }
                        else if (vo.allianceCamps[0] == 1 && vo.allianceCamps[1] == 3)
                        {
                            if (RoleData.Ins.GetCurRole().camp == 2)
                            {
                                lbl_nation_num.Text = list2.Count + "/" + (list.Count - resultNumber);
                            }
                            else
                            {
                                lbl_nation_num.Text = list1.Count + list3.Count + "/" + resultNumber;
                            }
                        }
                        else if (vo.allianceCamps[0] == 3 && vo.allianceCamps[1] == 1)
                        {
                            if (RoleData.Ins.GetCurRole().camp == 2)
                            {
                                lbl_nation_num.Text = list2.Count + "/" + (list.Count - resultNumber);
                            }
                            else
                            {
                                lbl_nation_num.Text = list1.Count + list3.Count + "/" + resultNumber;
                            }
                        }
                        else if (vo.allianceCamps[0] == 2 && vo.allianceCamps[1] == 3)
                        {
                            if (RoleData.Ins.GetCurRole().camp == 1)
                            {
                                lbl_nation_num.Text = list1.Count + "/" + (list.Count - resultNumber);
                            }
                            else
                            {
                                lbl_nation_num.Text = list2.Count + list3.Count + "/" + resultNumber;
                            }
                        }
                        else if (vo.allianceCamps[0] == 3 && vo.allianceCamps[1] == 2)
                        {
                            if (RoleData.Ins.GetCurRole().camp == 1)
                            {
                                lbl_nation_num.Text = list1.Count + "/" + (list.Count - resultNumber);
                            }
                            else
                            {
                                lbl_nation_num.Text = list2.Count + list3.Count + "/" + resultNumber;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes the no-alliance fire effect and draws the pair: each unordered pair of camps (1-2,
    /// 1-3, 2-3) has one caption and flag sprite whatever the order, and the counter follows the
    /// rule in RefreshAllianceNumChange.
    /// </summary>
    private void RefreshAllianceState(int camp1, int camp2) 	// 刷新联盟状态 
    {
        if (obj_alliance_effect != null)
        {
            GameObject.Destroy(obj_alliance_effect);
        }
        CurConfigConfigVo territoryVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2701);
        if (territoryVo != null)
        {
            int resultNumber = GameUtil.IntParse(territoryVo.parameter);
            // The alliance flag uses a wider size than the 50 by 50 no-alliance flag.
            sprite_normal_flag.Size = new Vector2(106, 70);
            List<TownVo> list = WorldData.Ins.GetTownVoList();
            if (camp1 == 1 && camp2 == 2)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(224);
                sprite_normal_flag.SetSpriteName("icon_lm_0006_01");
                if (RoleData.Ins.GetCurRole().camp == 3)
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(3).Count + "/" + (list.Count - resultNumber);
                }
                else
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(1).Count + WorldData.Ins.GetTownListByCamp(2).Count + "/" + resultNumber;
                }
            }
            else if (camp1 == 2 && camp2 == 1)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(224);
                sprite_normal_flag.SetSpriteName("icon_lm_0006_01");
                if (RoleData.Ins.GetCurRole().camp == 3)
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(3).Count + "/" + (list.Count - resultNumber);
                }
                else
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(1).Count + WorldData.Ins.GetTownListByCamp(2).Count + "/" + resultNumber;
                }
            }
            else if (camp1 == 1 && camp2 == 3)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(225);
                sprite_normal_flag.SetSpriteName("icon_lm_0006_02");
                if (RoleData.Ins.GetCurRole().camp == 2)
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(2).Count + "/" + (list.Count - resultNumber);
                }
                else
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(1).Count + WorldData.Ins.GetTownListByCamp(3).Count + "/" + resultNumber;
                }
            }
            else if (camp1 == 3 && camp2 == 1)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(225);
                sprite_normal_flag.SetSpriteName("icon_lm_0006_02");
                if (RoleData.Ins.GetCurRole().camp == 2)
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(2).Count + "/" + (list.Count - resultNumber);
                }
                else
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(1).Count + WorldData.Ins.GetTownListByCamp(3).Count + "/" + resultNumber;
                }
            }
            else if (camp1 == 2 && camp2 == 3)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(226);
                sprite_normal_flag.SetSpriteName("icon_lm_0006_03");
                if (RoleData.Ins.GetCurRole().camp == 1)
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(1).Count + "/" + (list.Count - resultNumber);
                }
                else
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(2).Count + WorldData.Ins.GetTownListByCamp(3).Count + "/" + resultNumber;
                }
            }
            else if (camp1 == 3 && camp2 == 2)
            {
                lbl_alliance_state.Text = Language.GetTextByLanguageId(226);
                sprite_normal_flag.SetSpriteName("icon_lm_0006_03");
                if (RoleData.Ins.GetCurRole().camp == 1)
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(1).Count + "/" + (list.Count - resultNumber);
                }
                else
                {
                    lbl_nation_num.Text = WorldData.Ins.GetTownListByCamp(2).Count + WorldData.Ins.GetTownListByCamp(3).Count + "/" + resultNumber;
                }
            }
        }
    }
    /// <summary>
    /// 获取夺有城 如果没有返回0
    /// </summary>
    /// <returns></returns>
    public int GetNationAttackCityId()
    {
        // Returns the first town enumerated in the nation-attack or rebel state, or 0 when there
        // is none.
        foreach (TownComponent vo in dicTownId_View.Values)
        {
            if (vo.curCityState == RealState.nationAttackState || vo.curCityState == RealState.rebelState)
            {
                return vo.curCityId;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取守有城 如果没有返回 0
    /// </summary>
    /// <returns></returns>
    public int GetNationDefCityId()
    {
        // Returns the first town enumerated in the nation-defence state, or 0.
        foreach (TownComponent vo in dicTownId_View.Values)
        {
            if (vo.curCityState == RealState.nationDefineState)
            {
                return vo.curCityId;
            }
        }
        return 0;
    }


    #endregion

    #region 重建
    /// <summary>
    /// 刷新重建界面
    /// </summary>
    private void RefreshRebuildingTown()
    {
        // Runs every frame: each rebuilding town shows the time left until submergeTime plus the
        // configured wait, and a bar filled as (wait - left) / wait.
        for (int i = 0; i < WorldData.Ins.rebuildingTownList.Count; i++)
        {
            CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(1403);
            if (vo != null)
            {
                int waitTime = GameUtil.IntParse(vo.parameter);
                int delTime = WorldData.Ins.GetDeltaTime(WorldData.Ins.rebuildingTownList[i].messageVo.submergeTime.AddSeconds(waitTime));
                dicTownId_View[WorldData.Ins.rebuildingTownList[i].townId].lbl_time.Text = GameUtil.GetTimeString(delTime);
                dicTownId_View[WorldData.Ins.rebuildingTownList[i].townId].pb_rebuild_time.SetValue((float)(waitTime - delTime) / (float)waitTime);
            }
        }
    }


    #endregion

    #region 返回战场按钮
    /// <summary>
    /// 检查是否可以返回战场
    /// </summary>
    public void CheckCanBackWar()
    {
        // Can be called before init, from ControlShowByFiefState or Open, when the button fields
        // may not be set yet.
        if (!isInit) { return; }
        // The button shows while a battle scene exists; Reposition closes the gap in grid_both.
        btn_back_war.SetActive(BattleMgr.Ins.battleSceneId != 0);
        grid_both.Reposition();
    }
    #endregion
    #region 国战

    /// <summary>
    /// Passes each town's latest message data to its component for the country-war display; towns
    /// without data are skipped.
    /// </summary>
    private void UpdateCountryWar()
    {
        foreach (TownComponent vo in dicTownId_View.Values)
        {
            TownVo countryWarVo = WorldData.Ins.GetTown(vo.curCityId);
            if (countryWarVo != null)
            {
                vo.UpdateCountryWar(countryWarVo.messageVo);
            }
        }
    }

    #endregion


    #region 边缘滑动


    /// <summary>
    /// While the map is held, the gather button slides left to x -776 and the button container to x
    /// 225 over 0.5 and both are deactivated; on release they slide back to -511 and 0 and are
    /// reactivated. The same pressed flag is passed on to the menu, main, exploits and resource
    /// panels.
    /// </summary>
    private void ControlEdgeMove()
    {
        if (isPressed)
        {
            Singleton<DoTweenUtil>.Ins.DOLocalMove(btn_integer_refresh.tf, btn_integer_refresh.tf.localPosition, new Vector3(-776, btn_integer_refresh.tf.localPosition.y, 0), 0.5f);
            btn_integer_refresh.SetActive(false);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(go_btn_contain.tf, go_btn_contain.tf.localPosition, new Vector3(225, 0, 0), 0.5f);
            go_btn_contain.SetActive(false);
        }
        else
        {
            Singleton<DoTweenUtil>.Ins.DOLocalMove(btn_integer_refresh.tf, btn_integer_refresh.tf.localPosition, new Vector3(-511, btn_integer_refresh.tf.localPosition.y, 0), 0.5f);
            // Releasing always reactivates the gather button; when gather data exists,
            // RefreshInteralState sets its visibility again from the event state on later frames.
            btn_integer_refresh.SetActive(true);
            Singleton<DoTweenUtil>.Ins.DOLocalMove(go_btn_contain.tf, go_btn_contain.tf.localPosition, new Vector3(0, 0, 0), 0.5f);
            go_btn_contain.SetActive(true);
        }
        MediatorManager.Ins.GetBaseMediator<MenuMediator>().ControlEdgeMove(isPressed);
        MediatorManager.Ins.GetBaseMediator<MainMediator>().ControlEdgeMove(isPressed);
        MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().ControlEdgeMove(isPressed);
        MediatorManager.Ins.GetBaseMediator<ResourcesMediator>().ControlEdgeMove(isPressed);
    }
    #endregion

    #region 属性

    /// <summary>
    /// Screen positions of the two buttons, read by the assistant to point at them.
    /// </summary>
    public Vector2 BtnIntegerRefreshPos { get { return AssistantMgr.Ins.GetGoPos(btn_integer_refresh.tf); } }
    public Vector2 BtnBackToBattlePos { get { return AssistantMgr.Ins.GetGoPos(btn_back_war.tf); } }
    #endregion


}
