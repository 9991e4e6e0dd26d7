/*
 * Tracks which battle scene is current and what kind it is, and drives entering, loading and
 * leaving it. A scene id is decoded into a scene type (plus a war or instance subtype), and the
 * config row for that id supplies the battlefield to open and the points used for the camera and
 * map flags. The load-complete step then builds the map flags and focuses the camera. Server
 * updates about fighters arrive through BattleData delegates and become per-player target flags.
 * Per-scene state for special monster bases and fire-oil effects is kept in dictionaries keyed by
 * curSceneId, so every such call acts on whichever scene is current at that moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleMgr
{
    //当前场景ID(野战场景ID、城市战场景ID、副本场景ID、等等)
    public int curSceneId = 0;
    //当前场景状态(0：未开始、1：初始化中、2：初始化完成)
    public int curSceneState = 0;
    //scene状态轮训中的次数
    public int curSceneWaits = 0;

    //战场ID(城市战的战地ID、野战中所有玩家的战地ID（目前暂时固定为NPC城ID）)(国家攻防战、攻打个城市的时候可能为Null)
    public int battleSceneId = 0;
    //战场状态(0：未开始、1：初始化中、2：初始化完成)
    public int battleSceneState = 0;
    //battleScene状态轮训中的次数
    public int battleSceneWaits = 0;

    /// <summary>
    /// Scene type, name and the two subtypes are filled by EnterBattle. ExitBattle and Reset set
    /// them back to none or empty. Other methods here branch on them, so they must match
    /// curSceneId.
    /// </summary>
    public ESceneType curSceneType = ESceneType.none;
    public string curSceneName = string.Empty;
    public ECityWarType curCityWarType = ECityWarType.none;
    public EInstanceType curInstanceType = EInstanceType.none;

    //当前守城武器对象
    public CityWall defCityWall = null;
    /// <summary>
    /// Nothing in this class reads or writes this field.
    /// </summary>
    public int curTownSelfMaxNum;
    //当前国战的墙
    public CityWall countryWarWall_atk = null;
    public CityWall countryWarWall_def = null;

    //怪物死亡回调
    public Action<Monster> monsterDeadCallback;
    //Show下载进度条
    public Action<int> enterSceneCallback;

    //是否初始化完成
    private bool isInit = false;
    //战场场景是否加载完成
    public bool isLoadBattleSceneComplete = false;

    /// <summary>
    /// Nothing in this class reads or writes this field.
    /// </summary>
    public bool isClickBack;

    //自动战斗
    private bool isAutoDispatch = false;

    //记录所有有特殊底座的都在谁那
    public Dictionary<int, List<SpeMonsterBase>> allSpeMonsterBaseList = new Dictionary<int, List<SpeMonsterBase>>();
    /// <summary>
    /// Unlike a plain field write, setting this property also tells the BattleMediator to refresh
    /// its auto-dispatch display. Reset writes the backing field directly, so that refresh is
    /// skipped there.
    /// </summary>
    public bool IsAutoDispatch
    {
        get
        {
            return isAutoDispatch;
        }
        set
        {
            isAutoDispatch = value;
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().UpdateAutoDispatch();
        }
    }
    /// <summary>
    /// The isInit guard makes the subsystem setup run at most once per instance. Reset does not
    /// clear isInit, so a reset never repeats this setup.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            Singleton<MemPoolManager>.Ins.Init();
            Singleton<MemPoolManager>.Ins.SetAlways();
            ComponentManager.Ins.Init();
            ConfigManager.Ins.InitBp();
            LocalDataMgr.Ins.InitSave();
            Battlefield.Ins.Init();
            CameraMgr.Ins.InitCamera3d();
            Singleton<EffectManager>.Ins.Init();
        }
    }
    /// <summary>
    /// Hooks the four fighter-role callbacks onto BattleData. Each call adds the handlers again, so
    /// a second call makes every event run its handler twice.
    /// </summary>
    public void InitData()
    {
        DataManager.Ins.Init();
        BattleData.Ins.updateFightRoleListDelegate += UpdateFightRoleListCallback;
        BattleData.Ins.addFightRoleDelegate += AddAndUpdateFightRoleCallback;
        BattleData.Ins.updateFightRoleDelegate += UpdateFightRoleCallback;
        BattleData.Ins.deleteFightRoleDelegate += DeleteFightRoleCallback;
    }
    /// <summary>
    /// Returns scene, battlefield, wall, callback and auto-dispatch state to its starting values
    /// and drops every recorded special base. It does not touch isInit, isClickBack,
    /// curTownSelfMaxNum, the fire-oil pool and showOils, or cur_sy_index.
    /// </summary>
    public void Reset()
    {
        curSceneId = 0;
        curSceneState = 0;
        curSceneWaits = 0;
        battleSceneId = 0;
        battleSceneState = 0;
        battleSceneWaits = 0;
        curSceneName = string.Empty;
        curSceneType = ESceneType.none;
        curCityWarType = ECityWarType.none;
        curInstanceType = EInstanceType.none;
        defCityWall = null;
        countryWarWall_atk = null;
        countryWarWall_def = null;
        monsterDeadCallback = null;
        enterSceneCallback = null;
        isLoadBattleSceneComplete = false;
        isAutoDispatch = false;

        allSpeMonsterBaseList.Clear();
    }

    //战场中所有玩家总人数更新回调
    private void UpdateFightRoleListCallback(int sceneId)
    {
        if (sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
    }
    //战场中某个玩家数据更新回调
    private void AddAndUpdateFightRoleCallback(int sceneId, FightRoleMessageVo fightRoleMessageVo)
    {
        if (sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        if (fightRoleMessageVo == null)
        {
            return;
        }
        if (fightRoleMessageVo.location < 0)
        {
            DeletePlayerPositionFlag(fightRoleMessageVo);
        }
        else
        {
            AddPlayerPositionFlag(fightRoleMessageVo);
        }
    }
    //战场中某个玩家数据更新回调
    private void UpdateFightRoleCallback(int sceneId, FightRoleMessageVo fightRoleMessageVo)
    {
        if (sceneId != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        if (fightRoleMessageVo == null)
        {
            return;
        }
        RefreshPlayerPositionFlag(fightRoleMessageVo);
    }
    //战场中玩家退出战场回调
    private void DeleteFightRoleCallback(int sceneId, FightRoleMessageVo fightRoleMessageVo)
    {
        if (sceneId != curSceneId)
        {
            return;
        }
        if (fightRoleMessageVo == null)
        {
            return;
        }
        DeletePlayerPositionFlag(fightRoleMessageVo);
    }

    //初始化武器对象回调
    public void InitWall(CityWall cityWall)
    {
        if (curCityWarType == ECityWarType.CountryWar)
        {
            bool isDefCamp = cityWall.eGroupCamp == EGroupCamp.def;

            if (isDefCamp)
            {
                countryWarWall_def = cityWall;
            }
            else
            {
                countryWarWall_atk = cityWall;
            }
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().countryWarBattleView.InitCurGuardNum_CWar(isDefCamp);
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().countryWarBattleView.RefreshWallHpUI_CWar(isDefCamp);
        }
        else
        {
            defCityWall = cityWall;
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().InitCurGuardNum();
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().RefreshWallHpUI();
        }
    }

    //进入战场(根据场景ID识别场景类型并进入对应战地)
    public void EnterBattle(int sceneId)
    {
        LogUtil.Log_sl("EnterBattle : " + sceneId);
        // These fields are set before any lookup, so a failed entry leaves curSceneId pointing at
        // the new id, with curSceneType possibly already set.
        curSceneId = sceneId;
        curSceneType = ESceneType.none;
        curCityWarType = ECityWarType.none;
        curInstanceType = EInstanceType.none;
        curSceneName = string.Empty;
        isLoadBattleSceneComplete = false;

        int sceneKind = sceneId / 100000;
        switch (sceneKind)
        {
            case 1:
            case 2:
            case 3:
                {
                    curSceneType = ESceneType.town;
                    TownConfigVo townConfigVo = Singleton<ConfigManager>.Ins.Get<TownConfigVo>(sceneId);
                    if (townConfigVo == null)
                    {
                        LogUtil.LogError_sys("Enter Town Error!!! townId = " + sceneId, false);
                        return;
                    }
                    curSceneName = townConfigVo.name;
                    TownVo townVo = WorldData.Ins.GetTownVo(sceneId);
                    if (townVo == null)
                    {
                        LogUtil.LogError_sys("22 Enter Town Error!!! townId = " + sceneId, false);
                        return;
                    }
                    // Status 5 is the only value that switches the town into CountryWar mode.
                    // Stale walls are cleared so InitWall fills both camps fresh.
                    int townStatus = townVo.messageVo.status;
                    //国战状态
                    if (townStatus == 5)
                    {
                        curCityWarType = ECityWarType.CountryWar;
                        countryWarWall_atk = null;
                        countryWarWall_def = null;
                        CountryWarData.Ins.enterNewCountryWar = true;
                    }
                    MediatorManager.Ins.EntryBattleField(townConfigVo.battleFieldId);
                }
                break;
            case 4:
                {
                    curSceneType = ESceneType.instance;
                    // Subtracting sceneKind * 100000 removes the leading digit, and dividing by
                    // 10000 takes the next one. Digits not listed below log an error and abort
                    // before any battlefield opens.
                    int instanceKind = (sceneId - sceneKind * 100000) / 10000;
                    switch (instanceKind)
                    {
                        case 3:
                            curInstanceType = EInstanceType.exp;
                            break;
                        case 4:
                            curInstanceType = EInstanceType.sliver;
                            break;
                        case 5:
                            curInstanceType = EInstanceType.gem;
                            break;
                        case 6:
                            curInstanceType = EInstanceType.strategicBook;
                            break;
                        case 8:
                            curInstanceType = EInstanceType.guide;
                            break;
                        case 9:
                            curInstanceType = EInstanceType.instanceGuide;
                            break;
                        default:
                            LogUtil.LogError_sys("Instance Type Error!!! instanceType = " + instanceKind, false);
                            return;
                    }
                    int battleFieldId = 0;
                    // Guide instances take their name and battlefield from GuideWarConfigVo. Every
                    // other instance subtype uses InstanceConfigVo under the same id.
                    if (curInstanceType != EInstanceType.instanceGuide)
                    {
                        InstanceConfigVo instanceConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceConfigVo>(sceneId);
                        if (instanceConfigVo == null)
                        {
                            LogUtil.LogError_sys("Enter Instance Error!!! instanceId = " + sceneId, false);
                            return;
                        }
                        curSceneName = instanceConfigVo.name;
                        battleFieldId = instanceConfigVo.battleFieldId;
                    }
                    else
                    {
                        GuideWarConfigVo guideWarConfigVo = Singleton<ConfigManager>.Ins.Get<GuideWarConfigVo>(sceneId);
                        if (guideWarConfigVo == null)
                        {
                            LogUtil.LogError_sys("Enter Instance Error!!! instanceId = " + sceneId, false);
                            return;
                        }
                        curSceneName = guideWarConfigVo.name;
                        battleFieldId = guideWarConfigVo.battleFieldId;
                    }
                    // The battlefield is opened first, then the instance-related panels are
                    // closed. The same open-then-close pattern repeats for arena, expedition and
                    // three-kingdoms entries.
                    MediatorManager.Ins.EntryBattleField(battleFieldId);
                    MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<InstanceBattleArrayMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<InstanceDetailMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Close(null);
                }
                break;
            case 5:
                {
                    curSceneType = ESceneType.arena;
                    InstanceMainTaskConfigVo arenaConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceMainTaskConfigVo>(sceneId);
                    if (arenaConfigVo == null)
                    {
                        LogUtil.LogError_sys("Enter InstanceMain Error!!! instanceMainTaskId = " + sceneId, false);
                        return;
                    }
                    curSceneName = arenaConfigVo.name;
                    MediatorManager.Ins.EntryBattleField(arenaConfigVo.battleFieldId);
                    MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<ArenaInfoMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<VitalityMediator>().Close(null);
                }
                break;
            // Expedition and three-kingdoms entries do not set curSceneName, so it stays empty
            // from the reset at the top.
            case 6:
                {
                    curSceneType = ESceneType.expedition;
                    ExpeditionFieldConfigVo expeditionFieldConfigVo = Singleton<ConfigManager>.Ins.Get<ExpeditionFieldConfigVo>(sceneId);
                    if (expeditionFieldConfigVo == null)
                    {
                        LogUtil.LogError_sys("Enter ExpeditionField Error!!! ExpeditionFieldID = " + sceneId, false);
                        return;
                    }
                    MediatorManager.Ins.EntryBattleField(expeditionFieldConfigVo.battleFieldId);
                    MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<ExpeditionAcceptMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<DialogPopUpMediator>().Close(null);
                }
                break;
            case 7:
                {
                    curSceneType = ESceneType.threeKindomsWar;
                    InstanceWarConfigVo instanceWarConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceWarConfigVo>(sceneId);
                    if (instanceWarConfigVo == null)
                    {
                        LogUtil.LogError_sys("Enter ExpeditionField Error!!!InstanceWarFieldID = " + sceneId, false);
                        return;
                    }
                    MediatorManager.Ins.EntryBattleField(instanceWarConfigVo.battleFieldId);
                    MediatorManager.Ins.GetBaseMediator<ThreeKindomsWarMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<ThreeKindomsLevelInfoMediator>().Close(null);
                }
                break;
            default:
                LogUtil.LogError_sys("Enter Battle Error!!! sceneId = " + sceneId, false);
                break;
        }
        // Reached after every case that did not return early, including the unknown-kind default.
        DownloadComplete();
    }

    //资源准备完成，下一帧通知进入场景
    private void DownloadComplete()
    {
        // A one-shot timer with zero delay. enterSceneCallback and curSceneId are read when the
        // timer fires, not when it is scheduled, so a Reset or exit in between changes what is
        // reported.
        TimerMgr.Ins.AddTimer(new TimerMgr.ParamsDelegate((object[] args) =>
        {
            if (enterSceneCallback != null)
            {
                enterSceneCallback(curSceneId);
            }
        }), 0f, TimerMgr.eTaskType.OneTime, 0f, 0f, new object[0]);
    }

    /// <summary>
    /// Runs once the battle scene has loaded. Flags, max count and camera focus all read the scene
    /// fields set by EnterBattle, so those must still be valid here. isLoadBattleSceneComplete is
    /// only set after the UI setup calls return.
    /// </summary>
    public void LoadBattleSceneSuccess()
    {
        InitNationPositionFlag();
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().InitMaxNum();
        SetStartFocus();

        //内城开始直接切换v1
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().battleItemView.UpdateItem(1010101);

        isLoadBattleSceneComplete = true;
        LogUtil.Log_sl("isLoadBattleSceneComplete");

        //如果引导未开始，则开始引导
        if (!GuideMgr.Ins.IsGuideStart())
        {
            GuideMgr.Ins.Start();
        }
    }

    /// <summary>
    /// Id 0 is ignored because 0 means no scene in both tracked ids. One id can match
    /// battleSceneId, curSceneId or both, and each match is handled on its own. The fighter list
    /// and attack-city info for that id are cleared in every case.
    /// </summary>
    public void ExitBattle(int sceneId)
    {
        if (sceneId == 0)
        {
            return;
        }
        LogUtil.Log_sl("ExitBattle : " + sceneId);
        //战斗榜
        BattleData.Ins.ClearFightRole(sceneId);
        //进行中城战榜
        BattleData.Ins.ClearAtkCityInfo(sceneId);

        //战场ID退出
        if (sceneId == battleSceneId)
        {
            battleSceneId = 0;
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().CheckCanBackWar();
        }
        //当前场景ID退出
        if (sceneId == curSceneId)
        {
            // Fire oil and special bases are keyed by curSceneId, so they must be cleared before
            // curSceneId is zeroed below.
            HideCurSceneFireOil();
            //清理当前场景记录的底座
            if (allSpeMonsterBaseList.ContainsKey(curSceneId))
            {
                allSpeMonsterBaseList.Remove(curSceneId);
            }

            curSceneId = 0;
            curSceneName = string.Empty;
            curSceneType = ESceneType.none;
            curCityWarType = ECityWarType.none;
            curInstanceType = EInstanceType.none;
            // Set through the property so the mediator's auto-dispatch display is refreshed as
            // well.
            IsAutoDispatch = false;
            MediatorManager.Ins.ExitBattleField(false);
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().ExitBattle();
        }
    }
    //设置初始镜头焦点位置
    private void SetStartFocus()
    {
        Point startPoint = Point.Zero;
        switch (Ins.curSceneType)
        {
            case ESceneType.town:
                if (Ins.curCityWarType == ECityWarType.CountryWar)
                {
                    // Country wars all read one fixed WorldWarConfigVo id rather than the town's
                    // own config. The side is decided by CountryWarMgr.IsAtkOnCountryWar, not by
                    // the BattleData camp.
                    WorldWarConfigVo worldWarConfigVo = Singleton<ConfigManager>.Ins.Get<WorldWarConfigVo>(800001);
                    if (worldWarConfigVo != null)
                    {
                        if (CountryWarMgr.Ins.IsAtkOnCountryWar() && worldWarConfigVo.cAtkPointList.Count > 0)
                        {
                            startPoint = worldWarConfigVo.cAtkPointList[0];
                        }
                        else if (!CountryWarMgr.Ins.IsAtkOnCountryWar() && worldWarConfigVo.cDefPointList.Count > 0)
                        {
                            startPoint = worldWarConfigVo.cDefPointList[0];
                        }
                    }
                }
                else
                {
                    TownConfigVo townConfigVo = Singleton<ConfigManager>.Ins.Get<TownConfigVo>(Ins.curSceneId);
                    if (townConfigVo != null)
                    {
                        // The camp is fetched once per branch. A camp that is neither attack nor
                        // def keeps the focus at Point.Zero.
                        if (BattleData.Ins.GetPlayerBattleCamp() == EGroupCamp.attack && townConfigVo.atkPointList.Count > 0)
                        {
                            startPoint = townConfigVo.atkPointList[0];
                        }
                        else if (BattleData.Ins.GetPlayerBattleCamp() == EGroupCamp.def && townConfigVo.defPointList.Count > 0)
                        {
                            startPoint = townConfigVo.defPointList[0];
                        }
                    }
                }
                break;
            case ESceneType.instance:
                InstanceConfigVo instanceConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceConfigVo>(Ins.curSceneId);
                if (instanceConfigVo != null)
                {
                    startPoint = instanceConfigVo.playerPoint;
                }
                break;
            case ESceneType.arena:
                InstanceMainTaskConfigVo arenaConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceMainTaskConfigVo>(Ins.curSceneId);
                if (arenaConfigVo != null)
                {
                    startPoint = arenaConfigVo.playerPoint;
                }
                break;
            case ESceneType.expedition:
                ExpeditionFieldConfigVo expeditionFieldConfigVo = Singleton<ConfigManager>.Ins.Get<ExpeditionFieldConfigVo>(Ins.curSceneId);
                if (expeditionFieldConfigVo != null)
                {
                    if (BattleData.Ins.GetPlayerBattleCamp() == EGroupCamp.attack && expeditionFieldConfigVo.atkPointList.Count > 0)
                    {
                        startPoint = expeditionFieldConfigVo.atkPointList[0];
                    }
                    else if (BattleData.Ins.GetPlayerBattleCamp() == EGroupCamp.def && expeditionFieldConfigVo.defPointList.Count > 0)
                    {
                        startPoint = expeditionFieldConfigVo.defPointList[0];
                    }
                }
                break;
            default:
                break;
        }
        // The chosen grid point is converted to 2D map space before the map focus is set.
        Singleton<MapManager>.Ins.SetMapFocus(Singleton<MapManager>.Ins.ChangePointTo2D(startPoint), false, null);
    }
    //判断两个Creature是否同阵营
    public bool IsSameBattleCamp(Creature creature1, Creature creature2)
    {
        return creature1.eGroupCamp == creature2.eGroupCamp;
    }
    //判断两个Creature是否同阵营
    public bool IsSameBattleCamp(EGroupCamp camp1, EGroupCamp camp2)
    {
        bool isSameBattleCamp = false;
        if (Ins.curCityWarType == ECityWarType.CountryWar)//国战特殊处理阵营
        {
            bool isAtkOnWar = CountryWarMgr.Ins.IsAtkOnCountryWar();
            isSameBattleCamp = isAtkOnWar == (camp2 == EGroupCamp.attack);
        }
        else
        {
            isSameBattleCamp = camp1 == camp2;
        }
        return isSameBattleCamp;


    }
    //判断是否为阵型中的主角
    public bool IsLeader(EBattleCamp eBattleCamp)
    {
        switch (eBattleCamp)
        {
            case EBattleCamp.player_atk:
            case EBattleCamp.player_def:
            case EBattleCamp.player_guard:
                {
                    return true;
                }
            default:
                return false;
        }
    }
    //判断是否为阵型中的怪物
    public bool IsMonster(EBattleCamp eBattleCamp)
    {
        switch (eBattleCamp)
        {
            case EBattleCamp.monster_help_atk:
            case EBattleCamp.monster_help_def:
            case EBattleCamp.monster_guard:
                {
                    return true;
                }
        }
        return false;
    }
    //初始化顶部离自己国的距离标识
    private void InitNationPositionFlag()
    {
        switch (Ins.curSceneType)
        {
            case ESceneType.town:
                if (Ins.curCityWarType == ECityWarType.CountryWar)
                {
                    return;
                }
                TownConfigVo townConfigVo = Singleton<ConfigManager>.Ins.Get<TownConfigVo>(Ins.curSceneId);
                if (townConfigVo != null)
                {
                    for (int index = 0; index < townConfigVo.monsterPointList.Count; index++)
                    {
                        // For a town with three monster points, this creates flags at locations 0,
                        // 1 and 2 in list order.
                        int location = index;
                        Point point = townConfigVo.monsterPointList[index];
                        GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.def, location, point);
                    }
                }
                break;
            case ESceneType.instance:
                if (Ins.curInstanceType == EInstanceType.instanceGuide)
                {
                    GuideWarConfigVo guideWarConfigVo = Singleton<ConfigManager>.Ins.Get<GuideWarConfigVo>(Ins.curSceneId);
                    if (guideWarConfigVo != null)
                    {
                        for (int index = 0; index < guideWarConfigVo.monsterPointList.Count; index++)
                        {
                            int location = index;
                            Point point = guideWarConfigVo.monsterPointList[index];
                            GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.def, location, point);
                        }
                    }
                }
                else
                {
                    InstanceConfigVo InstanceConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceConfigVo>(Ins.curSceneId);
                    if (InstanceConfigVo != null)
                    {
                        Point mainPoint = InstanceConfigVo.playerPoint;
                        //当前场景
                        if (Ins.curInstanceType == EInstanceType.sliver)
                        {
                            GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.def, 0, mainPoint);
                        }
                        else
                        {
                            GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.attack, 0, mainPoint);
                        }

                        //其他国（使用刷新点）
                        List<Point> pointList = new List<Point>();
                        List<int> brushIdList = InstanceConfigVo.brushIdList;
                        for (int index = 0; index < brushIdList.Count; index++)
                        {
                            InstanceBrushConfigVo instanceBrushConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceBrushConfigVo>(brushIdList[index]);
                            if (instanceBrushConfigVo != null)
                            {
                                Point point = instanceBrushConfigVo.refreshPoint;
                                // Several brush entries can share one refresh point. The Contains
                                // check keeps one flag per distinct point; for example, brush
                                // points A, B, A produce flags only at A and B.
                                if (!pointList.Contains(point))
                                {
                                    pointList.Add(point);
                                }
                            }
                        }
                        for (int index = 0; index < pointList.Count; index++)
                        {
                            Point point = pointList[index];
                            //当前场景
                            if (Ins.curInstanceType == EInstanceType.sliver)
                            {
                                GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.attack, 0, point);
                            }
                            else
                            {
                                GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.def, 0, point);
                            }
                        }
                    }
                }
                break;
            case ESceneType.arena:
                {
                    InstanceMainTaskConfigVo InstanceConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceMainTaskConfigVo>(Ins.curSceneId);
                    if (InstanceConfigVo != null)
                    {
                        Point mainPoint = InstanceConfigVo.playerPoint;
                        GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.attack, 0, mainPoint);
                        //其他国（使用刷新点）
                        List<Point> pointList = new List<Point>();
                        List<int> brushIdList = InstanceConfigVo.brushIdList;
                        for (int index = 0; index < brushIdList.Count; index++)
                        {
                            InstanceBrushConfigVo instanceBrushConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceBrushConfigVo>(brushIdList[index]);
                            if (instanceBrushConfigVo != null)
                            {
                                Point point = instanceBrushConfigVo.refreshPoint;
                                if (!pointList.Contains(point))
                                {
                                    pointList.Add(point);
                                }
                            }
                        }
                        for (int index = 0; index < pointList.Count; index++)
                        {
                            //当前场景
                            GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.def, 0, pointList[index]);
                        }
                    }
                }
                break;
            case ESceneType.threeKindomsWar:
                {
                    InstanceWarConfigVo InstanceConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceWarConfigVo>(Ins.curSceneId);
                    if (InstanceConfigVo != null)
                    {
                        Point mainPoint = InstanceConfigVo.playerPoint;
                        // The defend-war flag decides both sides at once: the player point takes
                        // def and the refresh points take attack, or the reverse.
                        bool isDefendWar = ThreeKindomsWarData.Ins.IsDefendWar();
                        if (isDefendWar)
                        {
                            GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.def, 0, mainPoint);
                        }
                        else
                        {
                            GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.attack, 0, mainPoint);
                        }
                        //其他国（使用刷新点）
                        List<Point> pointList = new List<Point>();
                        List<int> brushIdList = InstanceConfigVo.brushIdList;
                        for (int index = 0; index < brushIdList.Count; index++)
                        {
                            InstanceBrushConfigVo instanceBrushConfigVo = Singleton<ConfigManager>.Ins.Get<InstanceBrushConfigVo>(brushIdList[index]);
                            if (instanceBrushConfigVo != null)
                            {
                                Point point = instanceBrushConfigVo.refreshPoint;
                                if (!pointList.Contains(point))
                                {
                                    pointList.Add(point);
                                }
                            }
                        }
                        for (int index = 0; index < pointList.Count; index++)
                        {
                            if (isDefendWar)
                            {
                                GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.attack, 0, pointList[index]);
                            }
                            else
                            {
                                //当前场景
                                GameFactory.Ins.CreatePositionNationFlag(EGroupCamp.def, 0, pointList[index]);
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    //添加野战中玩家射击的靶子
    private void AddPlayerPositionFlag(FightRoleMessageVo fightRoleMessageVo)
    {
        PositionPlayerFlag positionPlayerFlag = Battlefield.Ins.GetPositionPlayerFlagByRoleId(fightRoleMessageVo.roleid);
        if (positionPlayerFlag != null || fightRoleMessageVo.location < 0)
        {
            return;
        }
        Point point = Point.Zero;
        switch (Ins.curSceneType)
        {
            case ESceneType.town:
                {
                    if (Ins.curCityWarType == ECityWarType.CountryWar)
                    {
                        WorldWarConfigVo worldWarConfigVo = Singleton<ConfigManager>.Ins.Get<WorldWarConfigVo>(800001);
                        if (worldWarConfigVo != null)
                        {
                            // The Count check bounds the index: with three attack points,
                            // locations 0 to 2 resolve and location 3 leaves the point at Zero.
                            if (fightRoleMessageVo.battleCamp == 1 && worldWarConfigVo.cAtkPointList.Count > fightRoleMessageVo.location)
                            {
                                point = worldWarConfigVo.cAtkPointList[fightRoleMessageVo.location];
                            }
                            else if (fightRoleMessageVo.battleCamp == 2 && worldWarConfigVo.cDefPointList.Count > fightRoleMessageVo.location)
                            {
                                point = worldWarConfigVo.cDefPointList[fightRoleMessageVo.location];
                            }
                        }
                    }
                    else
                    {
                        TownConfigVo townConfigVo = Singleton<ConfigManager>.Ins.Get<TownConfigVo>(Ins.curSceneId);
                        if (townConfigVo != null)
                        {
                            if (fightRoleMessageVo.battleCamp == 1 && townConfigVo.atkPointList.Count > fightRoleMessageVo.location)
                            {
                                point = townConfigVo.atkPointList[fightRoleMessageVo.location];
                            }
                            else if (fightRoleMessageVo.battleCamp == 2 && townConfigVo.defPointList.Count > fightRoleMessageVo.location)
                            {
                                point = townConfigVo.defPointList[fightRoleMessageVo.location];
                            }
                        }
                    }
                }
                break;
            case ESceneType.instance:
                // Of the instance scenes, only guide instances place player flags. Other instances
                // leave the point at Zero.
                if (Ins.curInstanceType == EInstanceType.instanceGuide)
                {
                    GuideWarConfigVo guideWarConfigVo = Singleton<ConfigManager>.Ins.Get<GuideWarConfigVo>(Ins.curSceneId);
                    if (guideWarConfigVo != null)
                    {
                        if (fightRoleMessageVo.battleCamp == 1 && guideWarConfigVo.atkPointList.Count > fightRoleMessageVo.location)
                        {
                            point = guideWarConfigVo.atkPointList[fightRoleMessageVo.location];
                        }
                        else if (fightRoleMessageVo.battleCamp == 2 && guideWarConfigVo.defPointList.Count > fightRoleMessageVo.location)
                        {
                            point = guideWarConfigVo.defPointList[fightRoleMessageVo.location];
                        }
                    }
                }
                break;
            case ESceneType.expedition:
                ExpeditionFieldConfigVo expeditionFieldConfigVo = Singleton<ConfigManager>.Ins.Get<ExpeditionFieldConfigVo>(Ins.curSceneId);
                if (expeditionFieldConfigVo != null)
                {
                    if (fightRoleMessageVo.battleCamp == 1 && expeditionFieldConfigVo.atkPointList.Count > fightRoleMessageVo.location)
                    {
                        point = expeditionFieldConfigVo.atkPointList[fightRoleMessageVo.location];
                    }
                    else if (fightRoleMessageVo.battleCamp == 2 && expeditionFieldConfigVo.defPointList.Count > fightRoleMessageVo.location)
                    {
                        point = expeditionFieldConfigVo.defPointList[fightRoleMessageVo.location];
                    }
                }
                break;
            default:
                break;
        }
        // Point.Zero marks a lookup that found nothing, so a point configured exactly at zero also
        // produces no flag.
        if (point != Point.Zero)
        {
            GameFactory.Ins.CreatePlayerPositionFlag(fightRoleMessageVo, point);
        }
    }
    //删除野战中玩家射击的靶子
    private void DeletePlayerPositionFlag(FightRoleMessageVo fightRoleMessageVo)
    {
        if (Ins.curSceneType != ESceneType.town && Ins.curSceneType != ESceneType.instance && Ins.curSceneType != ESceneType.expedition)
        {
            return;
        }
        PositionPlayerFlag positionPlayerFlag = Battlefield.Ins.GetPositionPlayerFlagByRoleId(fightRoleMessageVo.roleid);
        if (positionPlayerFlag != null)
        {
            positionPlayerFlag.DoClear();
            Battlefield.Ins.ClearPositionPlayerFlagByRoleId(positionPlayerFlag);
        }
    }
    //刷新野战中玩家射击的靶子
    private void RefreshPlayerPositionFlag(FightRoleMessageVo fightRoleMessageVo)
    {
        DeletePlayerPositionFlag(fightRoleMessageVo);
        PositionPlayerFlag positionPlayerFlag = Battlefield.Ins.GetPositionPlayerFlagByRoleId(fightRoleMessageVo.roleid);
        if (positionPlayerFlag != null || fightRoleMessageVo.location < 0)
        {
            return;
        }
        Point point = Point.Zero;
        switch (Ins.curSceneType)
        {
            case ESceneType.town:
                {
                    if (Ins.curCityWarType == ECityWarType.CountryWar)
                    {
                        WorldWarConfigVo worldWarConfigVo = Singleton<ConfigManager>.Ins.Get<WorldWarConfigVo>(800001);
                        if (worldWarConfigVo != null)
                        {
                            if (fightRoleMessageVo.battleCamp == 1 && worldWarConfigVo.cAtkPointList.Count > fightRoleMessageVo.location)
                            {
                                point = worldWarConfigVo.cAtkPointList[fightRoleMessageVo.location];
                            }
                            else if (fightRoleMessageVo.battleCamp == 2 && worldWarConfigVo.cDefPointList.Count > fightRoleMessageVo.location)
                            {
                                point = worldWarConfigVo.cDefPointList[fightRoleMessageVo.location];
                            }
                        }
                    }
                    else
                    {
                        TownConfigVo townConfigVo = Singleton<ConfigManager>.Ins.Get<TownConfigVo>(Ins.curSceneId);
                        if (townConfigVo != null)
                        {
                            if (fightRoleMessageVo.battleCamp == 1 && townConfigVo.atkPointList.Count > fightRoleMessageVo.location)
                            {
                                point = townConfigVo.atkPointList[fightRoleMessageVo.location];
                            }
                            else if (fightRoleMessageVo.battleCamp == 2 && townConfigVo.defPointList.Count > fightRoleMessageVo.location)
                            {
                                point = townConfigVo.defPointList[fightRoleMessageVo.location];
                            }
                        }
                    }
                }
                break;
            case ESceneType.instance:
                if (Ins.curInstanceType == EInstanceType.instanceGuide)
                {
                    GuideWarConfigVo guideWarConfigVo = Singleton<ConfigManager>.Ins.Get<GuideWarConfigVo>(Ins.curSceneId);
                    if (guideWarConfigVo != null)
                    {
                        if (fightRoleMessageVo.battleCamp == 1 && guideWarConfigVo.atkPointList.Count > fightRoleMessageVo.location)
                        {
                            point = guideWarConfigVo.atkPointList[fightRoleMessageVo.location];
                        }
                        else if (fightRoleMessageVo.battleCamp == 2 && guideWarConfigVo.defPointList.Count > fightRoleMessageVo.location)
                        {
                            point = guideWarConfigVo.defPointList[fightRoleMessageVo.location];
                        }
                    }
                }
                break;
            case ESceneType.expedition:
                ExpeditionFieldConfigVo expeditionFieldConfigVo = Singleton<ConfigManager>.Ins.Get<ExpeditionFieldConfigVo>(Ins.curSceneId);
                if (expeditionFieldConfigVo != null)
                {
                    if (fightRoleMessageVo.battleCamp == 1 && expeditionFieldConfigVo.atkPointList.Count > fightRoleMessageVo.location)
                    {
                        point = expeditionFieldConfigVo.atkPointList[fightRoleMessageVo.location];
                    }
                    else if (fightRoleMessageVo.battleCamp == 2 && expeditionFieldConfigVo.defPointList.Count > fightRoleMessageVo.location)
                    {
                        point = expeditionFieldConfigVo.defPointList[fightRoleMessageVo.location];
                    }
                }
                break;
            default:
                break;
        }
        if (point != Point.Zero)
        {
            GameFactory.Ins.CreatePlayerPositionFlag(fightRoleMessageVo, point);
        }
    }
    //增加底座
    public void AddSpeBase(SpeMonsterBase _base)
    {
        if (!allSpeMonsterBaseList.ContainsKey(curSceneId))
        {
            allSpeMonsterBaseList.Add(curSceneId, new List<SpeMonsterBase>());
        }
        allSpeMonsterBaseList[curSceneId].Add(_base);
    }
    //控制底座显示隐藏
    public void ShowSpeBase(int location, bool show)
    {
        if (allSpeMonsterBaseList.ContainsKey(curSceneId))
        {
            if (allSpeMonsterBaseList[curSceneId].Count > location)
            {
                allSpeMonsterBaseList[curSceneId][location].go.SetActive(show);
            }
        }
    }
    //清理底座
    public void RemoveSpaBase()
    {
        if (allSpeMonsterBaseList.ContainsKey(curSceneId))
        {
            allSpeMonsterBaseList.Remove(curSceneId);
        }
    }
    //当前底座集合
    public List<SpeMonsterBase> GetCurSceneSpeBaseList()
    {
        if (allSpeMonsterBaseList.ContainsKey(curSceneId))
        {
            return allSpeMonsterBaseList[curSceneId];
        }
        return null;
    }
    //查看当前场景是否放置了特殊底座
    public bool IsCurSceneCreateSpeBase()
    {
        return allSpeMonsterBaseList.ContainsKey(curSceneId);
    }

    //副本点火陷阱
    private Vector3 fire_offest = new Vector3(0, 0.1f, 0);
    private List<GameObject> fireOilPool = new List<GameObject>();

    //点燃副本地图上的火油
    public void StartFireOil()
    {
        if (showOils.ContainsKey(curSceneId))
        {
            return;
        }
        int[,] jsonArray = Singleton<MapManager>.Ins.currentMapJsonData.cellArray;
        for (int w = 0; w < jsonArray.GetLength(0); w++)
        {
            for (int h = 0; h < jsonArray.GetLength(1); h++)
            {
                if (jsonArray[w, h] == 8)
                {
                    Point point = new Point(w, h);
                    GameObject eff_go = GetAFireOilIns();
                    // Each effect is parented under Battlefield's monster transform, activated,
                    // and then moved to the cell's 3D position.
                    UITool.AddChild(eff_go.transform, Battlefield.Ins.tfMonster);
                    eff_go.SetActive(true);
                    eff_go.transform.position = Singleton<MapManager>.Ins.ChangePointTo3D(point) + fire_offest;
                }
            }
        }
    }

    //获取一个Fire_Oil实例
    private GameObject GetAFireOilIns()
    {
        GameObject eff_go = null;
        if (fireOilPool.Count > 0)
        {
            eff_go = fireOilPool[0];
            fireOilPool.RemoveAt(0);
        }
        else
        {
            eff_go = Singleton<EffectManager>.Ins.LoadResourcesEffect("youtong_fire", false);
        }
        AddShowOils(eff_go);
        return eff_go;
    }

    //记录显示的火油
    Dictionary<int, List<GameObject>> showOils = new Dictionary<int, List<GameObject>>();

    private void AddShowOils(GameObject eff_go)
    {
        if (!showOils.ContainsKey(curSceneId))
        {
            showOils.Add(curSceneId, new List<GameObject>());
        }
        showOils[curSceneId].Add(eff_go);
    }


    /// <summary>
    /// Deactivates the current scene's effects, returns them to the pool and removes the scene's
    /// entry, so a later StartFireOil lights the oil again. Effects recorded for other scenes are
    /// untouched.
    /// </summary>
    public void HideCurSceneFireOil()
    {
        foreach (var item in showOils)
        {
            if (item.Key == curSceneId)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    item.Value[i].SetActive(false);
                    fireOilPool.Add(item.Value[i]);
                }
            }
        }
        showOils.Remove(curSceneId);
    }

    /// <summary>
    /// If the current scene has recorded effects, only those are re-activated. Otherwise every
    /// recorded effect in every scene is hidden, but nothing is returned to the pool or removed
    /// from showOils.
    /// </summary>
    public void CheckShowFireOil()
    {
        if (showOils.ContainsKey(curSceneId))
        {
            for (int i = 0; i < showOils[curSceneId].Count; i++)
            {
                showOils[curSceneId][i].SetActive(true);
            }
            return;
        }
        foreach (var item in showOils)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                item.Value[i].SetActive(false);
            }
        }
    }

    //记录当前消息索引（在战斗内城标记）
    public int cur_sy_index = 99;
    public void StartSY()
    {
        LogUtil.Log_sl("开始散谣");
        // A second StartSY while one is active returns here without asking the mediator again.
        if (cur_sy_index != 99)
        {
            return;
        }
        cur_sy_index = MediatorManager.Ins.GetBaseMediator<BattleMediator>().PlaySY();
    }
    public void StopSY()
    {
        LogUtil.Log_sl("结束散谣");
        cur_sy_index = MediatorManager.Ins.GetBaseMediator<BattleMediator>().StopSY();
    }
    //构建BattleMgr单例
    public static readonly BattleMgr Ins = new BattleMgr();
}
