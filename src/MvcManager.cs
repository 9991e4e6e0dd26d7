/*
 * Builds the client's startup registration tables: which UI mediators exist, which data models
 * exist, and which numeric protocol ids map to outgoing send types, incoming message types and
 * handler instances. Init runs once per instance and sets up bundles, then data models, then the
 * protocol tables. Mediator registration is in the separate public InitMediator, which Init does
 * not call, so a caller has to invoke it on its own. Every registration goes through a small
 * private generic wrapper that forwards to the MediatorManager, DataManager or ReceiveManager
 * singleton. The only state this class keeps is the IsInit flag.
 */
using NullSpace;
using Config;
/// <summary>
/// The Singleton base supplies the shared instance. Every registration below is handed to other
/// managers' singletons rather than stored in fields here.
/// </summary>
public class MvcManager : Singleton<MvcManager>
{
    /// <summary>
    /// Starts false and only Init sets it. Nothing here resets it, so every Init call after the
    /// first returns without doing anything.
    /// </summary>
    private bool IsInit;

    /// <summary>
    /// Public one-time startup. The order is bundle setup, data models, then protocol tables.
    /// Mediators are not part of this sequence.
    /// </summary>
    public void Init()
    {
        if (IsInit == false)
        {
            // The flag is raised before any work. If one of the calls below throws, later Init
            // calls still return at once and the failed step is not retried. A nested Init call
            // made during these steps also returns at once.
            IsInit = true;

            // Bundle setup comes first, ahead of both the data and the protocol tables.
            BundleManager.Ins.Init();
            // Data models are registered before the protocol tables, so every type in InitData is
            // already registered with DataManager by the time any handler is registered in
            // InitConnect.
            InitData();

            InitConnect();
        }
    }

    #region 注册界面

    /// <summary>
    /// Forwards to MediatorManager. The new() constraint limits T to mediator types with a public
    /// parameterless constructor, so a mediator without one fails to compile at its line in
    /// InitMediator.
    /// </summary>
    private void AddBaseMediator<T> () where T : BaseMediator, new()
    {
        MediatorManager.Ins.AddBaseMediator<T> ();
    }

    // 添加所有界面（界面注册）
    public void InitMediator()
    {
        // Each line registers one mediator type, with no branching. Adding a screen means adding
        // one line of this form here, plus a grouping call at the end of the method if it needs
        // one. Startup-stage screens come first: foreground, launch, start, test, system popup,
        // resource update and mask.
        this.AddBaseMediator<FgMediator>();
        this.AddBaseMediator<LaunchMediator>();
        this.AddBaseMediator<StartMediator>();
        this.AddBaseMediator<TestMediator>();
        this.AddBaseMediator<SysPopUpMediator>();
        this.AddBaseMediator<ResUpdateMediator>();
        this.AddBaseMediator<MaskMediator>();

        // The login, role select, role create and camp select mediators, registered as one run.
        this.AddBaseMediator<LoginMediator>();
        this.AddBaseMediator<RoleSelectMediator>();
        this.AddBaseMediator<RoleCreateMediator>();
        this.AddBaseMediator<CampSelectMediator>();

        // The main screen mediator, followed by the marquee, fighting-change and menu mediators.
        this.AddBaseMediator<MainMediator>();

        this.AddBaseMediator<MarqueeMediator>();
        this.AddBaseMediator<FightingChangeMediator>();

        this.AddBaseMediator<MenuMediator>();

        // The building cluster (info, extend, technology, technology info, build), then battle and
        // town battle result. BuildingMediator and BattleMediator are also grouped at the end of
        // this method.
        this.AddBaseMediator<BuildingMediator>();
        this.AddBaseMediator<BuildingInfoMediator>();
        this.AddBaseMediator<BuildingExtendMediator>();
        this.AddBaseMediator<BuildingTechnologyMediator>();
        this.AddBaseMediator<BuildingTechnologyInfoMediator>();
        this.AddBaseMediator<BuildingBuildMediator>();
        this.AddBaseMediator<BattleMediator>();
        this.AddBaseMediator<TownBattleResultMediator>();

        // The gem and strategics mediators. Both also join the menu group at the end of the
        // method.
        this.AddBaseMediator<GemMediator>();
        this.AddBaseMediator<StrategicsMediator>();

        // The general team mediator and its sub-screens for info, team change, gem inlay and equip
        // inlay.
        this.AddBaseMediator<GeneralTeamMediator>();
        this.AddBaseMediator<GeneralInfoMediator>();
        this.AddBaseMediator<GeneralTeamChangeMediator>();
        this.AddBaseMediator<GeneralGemInMediator>();
        this.AddBaseMediator<GeneralEquipInMediator>();

        // Generic dialog popup and equipment info, followed by the two equip suit mediators and
        // the equip screen.
        this.AddBaseMediator<DialogPopUpMediator>();
        this.AddBaseMediator<EquipInfoMediator>();

        this.AddBaseMediator<GeneralEquipSuitQualityMediator>();
        this.AddBaseMediator<GeneralEquipSuitReinforceMediator>();

        this.AddBaseMediator<EquipMediator>();

        // The recruit flow: main recruit screen, advanced recruit, success and renown variants.
        this.AddBaseMediator<RecruitMediator>();
        this.AddBaseMediator<RecruitAdvancedMediator>();
        this.AddBaseMediator<RecruitSuccessMediator>();
        this.AddBaseMediator<RecruitRenownMediator>();

        // Handbook, email and the guard screens (main, award, general).
        this.AddBaseMediator<HandbookMediator>();
        this.AddBaseMediator<EmailMediator>();
        this.AddBaseMediator<GuardMediator>();
        this.AddBaseMediator<GuardAwardMediator>();
        this.AddBaseMediator<GuardGeneralMediator>();

        // Chat with its blacklist and role info popups, then the general and role intro screens.
        this.AddBaseMediator<ChatMediator>();
        this.AddBaseMediator<ChatBlacklistMediator>();
        this.AddBaseMediator<ChatRoleInfoMediator>();
        this.AddBaseMediator<GeneralIntroMediator>();
        this.AddBaseMediator<RoleIntroMediator>();

        // The world and fief cluster: guide instance, world map, town info, attack-town reward,
        // fief building, refresh, affair event, military exploits, sign, sacrifice, the two
        // alliance mediators, world level and vitality. AliianceMediator is used under that exact
        // name.
        this.AddBaseMediator<GuideInstanceMediator>();
        this.AddBaseMediator<WorldMapMediator>();
        this.AddBaseMediator<WorldTownInfoMediator>();
        this.AddBaseMediator<WorldAtkTownRewardMediator>();
        this.AddBaseMediator<FiefBuildingMediator>();
        this.AddBaseMediator<InteralRefreshMediator>();
        this.AddBaseMediator<AffairEventInfoMediator>();
        this.AddBaseMediator<MilitaryExploitsMediator>();
        this.AddBaseMediator<SignMediator>();
        this.AddBaseMediator<SacrificeMediator>();
        this.AddBaseMediator<AliianceMediator>();
        this.AddBaseMediator<AllianceTipMediator>();
        this.AddBaseMediator<WorldLevelMediator>();
        this.AddBaseMediator<VitalityMediator>();

        // The instance flow from the instance list through detail, battle array, team change,
        // result and level screens.
        this.AddBaseMediator<InstanceMediator>();
        this.AddBaseMediator<InstanceDetailMediator>();
        this.AddBaseMediator<InstanceBattleArrayMediator>();
        this.AddBaseMediator<InstanceChangeTeamMediator>();
        this.AddBaseMediator<InstanceBattleResultMediator>();
        this.AddBaseMediator<InstanceLevelMediator>();

        // Arena, attack task, rank, expedition and role upgrade mediators.
        this.AddBaseMediator<ArenaMediator>();
        this.AddBaseMediator<ArenaInfoMediator>();

        this.AddBaseMediator<AtkTaskMediator>();
        this.AddBaseMediator<RankMediator>();
        this.AddBaseMediator<RankActivityMediator>();
        this.AddBaseMediator<ExpeditionMediator>();
        this.AddBaseMediator<ExpeditionAcceptMediator>();
        this.AddBaseMediator<RoleUpgradeMediator>();

        // The bag mediator, listed before the activity block.
        this.AddBaseMediator<BagMediator>();

        //活动界面注册
        this.AddBaseMediator<ActivityMediator>();
        // One mediator per activity screen, plus the reward popup, ending with recharge.
        this.AddBaseMediator<ActivityRewardMediator>();
        this.AddBaseMediator<ShopActivityMediator>();
        this.AddBaseMediator<WarBookActivityMediator>();
        this.AddBaseMediator<ThreeVisitGrassHouseMediator>();
        this.AddBaseMediator<ThreeVisitOtherRewardMediator>();
        this.AddBaseMediator<PeachSwornActivityMediator>();
        this.AddBaseMediator<PeachSwornRewardMediator>();
        this.AddBaseMediator<FirstRechargeActivityMediator>();
        this.AddBaseMediator<RechargeMediator>();

        // VIP, then the item and gem info popups and the coin consumption screen.
        this.AddBaseMediator<VipMediator>();

        this.AddBaseMediator<ItemInfoMediator>();
        this.AddBaseMediator<GemInfoMediator>();

        this.AddBaseMediator<ConsumeCoinMediator>();

        // Questionnaire and the ThreeKindoms war and level screens, then seven-day activity and
        // supply tip.
        this.AddBaseMediator<QuestionnaireMediator>();
        this.AddBaseMediator<ThreeKindomsWarMediator>();
        this.AddBaseMediator<ThreeKindomsLevelMediator>();
        this.AddBaseMediator<ThreeKindomsLevelInfoMediator>();
        this.AddBaseMediator<ThreeKindomsLevelRewardMediator>();
        this.AddBaseMediator<SevenDayActivityMediator>();
        this.AddBaseMediator<SupplyTipMediator>();

        // Bag select-box reward and silver turntable.
        this.AddBaseMediator<BagSelectBoxRewardMediator>();
        this.AddBaseMediator<SilverTurntableMediator>();

        // The flag screens, then card, salary, social, advertisement, grain printing and month
        // login mediators.
        this.AddBaseMediator<FlagMediator>();
        this.AddBaseMediator<FlagGainMediator>();
        this.AddBaseMediator<FlagInfoMediator>();
        this.AddBaseMediator<ArmyFlagActivityMediator>();
        this.AddBaseMediator<ChangeNameCardMediator>();
        this.AddBaseMediator<MonthCardMediator>();
        this.AddBaseMediator<FiefSalaryMediator>();
        this.AddBaseMediator<FaceBookMediator>();
        this.AddBaseMediator<AdvertisementMediator>();
        this.AddBaseMediator<GrainPrintingMediator>();
        this.AddBaseMediator<ReplaceGrainPrintMediator>();
        this.AddBaseMediator<GrainPrintInfoMediator>();
        this.AddBaseMediator<MonthLoginMediator>();

        // The main city build event mediator and the two assistant mediators.
        this.AddBaseMediator<MainCityBuildEventMediator>();
        this.AddBaseMediator<AssistantMediator>();
        this.AddBaseMediator<AssistantGuideMediator>();

        // ResourcesMediator and ResourcesMediatorCopy are registered as two separate types,
        // followed by system open.
        this.AddBaseMediator<ResourcesMediator>();
        this.AddBaseMediator<ResourcesMediatorCopy>();
        this.AddBaseMediator<SystemOpenMediator>();

        this.AddBaseMediator<CountryWarMediator>();
        this.AddBaseMediator<ConquerMediator>();
        this.AddBaseMediator<PrestigeShopMediator>();
        this.AddBaseMediator<FullScreenEffectMediator>();
        this.AddBaseMediator<AchieveMediator>();
        this.AddBaseMediator<AchieveReachMediator>();

        #region 公共部分界面注册
        // Shared overlay-style screens: transition, connect, tip, popup, guide, cloud, debug and
        // notice.
        this.AddBaseMediator<TransitionMediator>();
        this.AddBaseMediator<ConnectMediator>();
        this.AddBaseMediator<TipMediator>();
        this.AddBaseMediator<PopUpMediator>();
        this.AddBaseMediator<GuideMediator>();
        this.AddBaseMediator<CloudMediator>();
        this.AddBaseMediator<DebugMediator>();
        this.AddBaseMediator<NoticeMediator>();

        // Player info and progress, then the scene map and NPC dialog, then the three quest
        // mediators.
        this.AddBaseMediator<PlayerInfoMediator>();
        this.AddBaseMediator<ProgressMediator>();
        
        this.AddBaseMediator<SceneMapMediator>();
        this.AddBaseMediator<NpcDialogMediator>();

        // The quest mediators are the last plain registrations. Everything after them only assigns
        // groups.
        this.AddBaseMediator<QuestTrackMediator>();
        this.AddBaseMediator<ChainQuestMediator>();
        this.AddBaseMediator<TrialQuestMediator>();
        #endregion

        //执行分组
        Singleton<WindowLayoutMgr>.Ins.AddMediator<BuildingMediator>(WindowLayoutMgr.EMediatorExclusionGroup.main);
        // Together with the building mediator on the line above, the world map and battle
        // mediators go into the group named main. All three are registered earlier in this method,
        // so WindowLayoutMgr is given types that MediatorManager already has.
        Singleton<WindowLayoutMgr>.Ins.AddMediator<WorldMapMediator>(WindowLayoutMgr.EMediatorExclusionGroup.main);
        Singleton<WindowLayoutMgr>.Ins.AddMediator<BattleMediator>(WindowLayoutMgr.EMediatorExclusionGroup.main);

        // Five menu-level mediators share the menu group: general team, recruit, equip, gem and
        // strategics. A mediator's group is decided only by which enum member is passed on its
        // line.
        Singleton<WindowLayoutMgr>.Ins.AddMediator<GeneralTeamMediator>(WindowLayoutMgr.EMediatorExclusionGroup.menu);
        Singleton<WindowLayoutMgr>.Ins.AddMediator<RecruitMediator>(WindowLayoutMgr.EMediatorExclusionGroup.menu);
        Singleton<WindowLayoutMgr>.Ins.AddMediator<EquipMediator>(WindowLayoutMgr.EMediatorExclusionGroup.menu);
        Singleton<WindowLayoutMgr>.Ins.AddMediator<GemMediator>(WindowLayoutMgr.EMediatorExclusionGroup.menu);
        Singleton<WindowLayoutMgr>.Ins.AddMediator<StrategicsMediator>(WindowLayoutMgr.EMediatorExclusionGroup.menu);
    }

    #endregion

    #region 注册数据

    /// <summary>
    /// Forwards to DataManager with the same new() constraint as the mediator wrapper, so every
    /// data model needs a public parameterless constructor.
    /// </summary>
    private void AddBaseData<T>() where T : BaseData, new()
    {
        DataManager.Ins.AddBaseData<T>();
    }

    /// <summary>
    /// Lists every data model in one unconditional sequence. It is private and called only from
    /// Init, after bundle setup and before the protocol tables. Types are passed as generic
    /// arguments, so removing or renaming a model shows up as a compile error on its line.
    /// </summary>
    private void InitData()
    {
        // Battle data is registered first, followed by resources, items and start data.
        this.AddBaseData<BattleData>();

        this.AddBaseData<ResourceData>();
        this.AddBaseData<ItemData>();
        this.AddBaseData<StartData>();

        // The account, role and skill models, registered alongside the login and role protocols
        // that InitConnect binds.
        this.AddBaseData<LoginData>();
        this.AddBaseData<RoleData>();
        this.AddBaseData<SkillData>();

        this.AddBaseData<ChatData>();

        // The building, technology, gem, strategics, general, recruit and handbook models, in the
        // same order as their screens in InitMediator.
        this.AddBaseData<BuildingData>();
        this.AddBaseData<BuildingTechnologyData>();

        this.AddBaseData<GemData>();
        this.AddBaseData<StrategicsData>();

        this.AddBaseData<GeneralData>();

        this.AddBaseData<RecruitData>();
        this.AddBaseData<HandbookData>();

        this.AddBaseData<EquipData>();
        this.AddBaseData<EmailData>();
        this.AddBaseData<GuardData>();

        // The world-side models: world, refresh, exploits, trade, activity, sign, sacrifice,
        // alliance and vitality.
        this.AddBaseData<WorldData>();
        this.AddBaseData<InteralRefreshData>();
        this.AddBaseData<MilitaryExploitsData>();
        this.AddBaseData<TradeData>();
        this.AddBaseData<ActivityData>();
        this.AddBaseData<SignData>();
        this.AddBaseData<SacrificeData>();
        this.AddBaseData<AllianceData>();
        this.AddBaseData<VitalityData>();

        // Vote, fief building and attack-town reward models, then the instance, arena, player
        // info, rank and expedition models.
        this.AddBaseData<VoteData>();
        this.AddBaseData<FiefBuildingData>();
        this.AddBaseData<AtkTownRewardData>();

        this.AddBaseData<InstanceData>();
        this.AddBaseData<ArenaData>();
        this.AddBaseData<PlayerInfoData>();
        this.AddBaseData<RankData>();
        this.AddBaseData<ExpeditionData>();

        this.AddBaseData<BagData>();

        // The activity models form a block: the DBO and inside activity models, then one model per
        // specific activity.
        this.AddBaseData<DBOActivityData>();
        this.AddBaseData<InsideActivityData>();
        this.AddBaseData<ShopActivityData>();
        this.AddBaseData<WarBookActivityData>();
        this.AddBaseData<ThreeVisitGrassHouseActivityData>();
        this.AddBaseData<PeachSwornActivityData>();
        this.AddBaseData<FirstRechargeActivityData>();

        // Recharge, VIP, battle flag and questionnaire models.
        this.AddBaseData<RechargeData>();

        this.AddBaseData<VipData>();
        this.AddBaseData<BattleFlagData>();
        this.AddBaseData<QuestionnaireData>();

        this.AddBaseData<AtkTaskData>();
        this.AddBaseData<ThreeKindomsWarData>();

        // The later feature models, ending with month login as the last model registered.
        this.AddBaseData<SevenDayActivityData>();
        this.AddBaseData<SilverTurntableData>();
        this.AddBaseData<CountryWarData>();
        this.AddBaseData<ConquerData>();
        this.AddBaseData<FlagData>();
        this.AddBaseData<ArmyFlagActivityData>();
        this.AddBaseData<PrestigeShopData>();
        this.AddBaseData<AchieveData>();
        this.AddBaseData<MonthCardData>();
        this.AddBaseData<FiefSalaryData>();
        this.AddBaseData<PrivilegeAssistantData>();
        this.AddBaseData<AssistantBubbleData>();
        this.AddBaseData<GrainPrintingData>();
        this.AddBaseData<MonthLoginData>();
    }

    #endregion

    #region 注册协议

    /// <summary>
    /// Fills ReceiveManager's protocol tables through three wrappers. AddSendVo ties an outgoing
    /// type to an id. AddMessageVo ties an id to an incoming type. AddConnect ties an id to both an
    /// incoming type and a new handler instance. Most request and reply pairs use consecutive ids
    /// with the send one below the reply, for example RegisterSendVo on 100001 and its reply on
    /// 100002. Only the reply side gets a handler.
    /// </summary>
    private void InitConnect()
    {
        //通用逻辑协议
        this.AddMessageVo<UserMessageVo>(199001);
        // 199001 and 199002 use AddMessageVo alone, so these ids get an incoming type but no
        // handler instance.
        this.AddMessageVo<ServerMessageVo>(199002);//下发的服务器数据
        //注册
        this.AddSendVo<RegisterSendVo>(100001);
        // AddConnect on 100002 registers RegisterMessageVo and a new RegisterReceive under the
        // same id, completing the pair opened by the send on 100001.
        this.AddConnect<RegisterMessageVo, RegisterReceive>(100002);
        // 199004 sits between the register and login pairs but is a separate type-only
        // registration, like 199001.
        this.AddMessageVo<NoticeMessageVo>(199004);
        //登陆
        this.AddSendVo<LoginSendVo>(100003);
        // Login has the same shape: LoginSendVo goes out on 100003, and 100004 is bound to
        // LoginMessageVo and a LoginReceive instance.
        this.AddConnect<LoginMessageVo, LoginReceive>(100004);
        //通用逻辑协议
        //用户鉴权
        this.AddSendVo<ServerReq>(100007);
        // The auth pair 100007/100008 is listed before 100005/100006. Listing order here does not
        // follow id order.
        this.AddConnect<ServerReqMessageVo, ServerResp>(100008);
        //内网登陆
        this.AddSendVo<AppInfoSendVo>(100005);
        this.AddConnect<AppInfoRespMessageVo, AppInfoRespReceive>(100006);
        // The 100005/100006 pair gets a request type, a reply type and a handler, while 199003
        // next to it gets only a type mapping.
        this.AddMessageVo<AppInfoMessageVo>(199003);//游戏内网登陆之后下发的数据

        //通用逻辑协议
        //心跳
        this.AddSendVo<HeartBeatSendVo>(200001);
        // Heartbeat is the 200001/200002 pair. AddReceive creates one HeartBeatReceive here and
        // registers it as the 200002 handler.
        this.AddConnect<HeartBeatMessageVo, HeartBeatReceive>(200002);

        //通讯管理器（API网关）
        this.AddConnect<GateNotfiyMessageVo, GateNotfiyReceive>(299001);

        //角色服务器(RoleServer)
        this.AddMessageVo<RoleMessageVo>(399004);
        //进入游戏
        this.AddSendVo<PlayerEnterSendVo>(301001);
        // Entering the game is the 301001/301002 pair. Other 3010xx pairs are spread across later
        // sections (scene, fight helper, tactics, rename, cheer) rather than kept together.
        this.AddConnect<PlayerEnterMessageVo, PlayerEnterReceive>(301002);

        // 创建游戏角色
        this.AddSendVo<PlayerCreateSendVo>(301021);
        this.AddConnect<PlayerCreateMessageVo, PlayerCreateReceive>(301022);
        //推荐阵营及英雄
        this.AddSendVo<GetRecommendCampSendVo> (301029);
        // The recommended-camp pair sends on 301029 and replies on 301030. It sits between
        // 301021/301022 and 301017/301018, again out of numeric order.
        this.AddConnect<GetRecommendCampMessageVo, GetRecommendCampReceive> (301030);

        //阵营选择
        this.AddSendVo<PlayerCampSendVo>(301017);
        this.AddConnect<PlayerCampMessageVo, PlayerCampReceive>(301018);
        // 308001 has a handler but no send type on a neighbouring id. Most 308xxx ids in this
        // method are handler-only like this, and the comments beside several of them call them
        // pushes.
        this.AddConnect<RoleDataPushMsgMessageVo, RoleDataPushMsgReceive>(308001);
        //请求所有角色数据
        this.AddSendVo<PlayerDataReqSendVo>(301003);
        this.AddConnect<PlayerDataRespMessageVo, PlayerDataRespReceive>(301004);
        //闪电战
        this.AddSendVo<PlayerLightningReqSendVo>(301023);
        this.AddConnect<PlayerLightningRespMessageVo, PlayerLightningRespReceive>(301024);

        //被建筑服务器存在
        this.AddMessageVo<BuildingMessageVo>(399007);
        //建造建筑
        this.AddSendVo<BuildingConstructionSendVo> (303003);
        // The building actions use consecutive 3030xx pairs: construct 303003/303004, upgrade
        // 303005/303006, speed-up 303007/303008, cancel 303009/303010, harvest 303011/303012 and
        // early finish 303013/303014.
        this.AddConnect<BuildingConstructionMessageVo, BuildingConstructionReceive> (303004);
        //升级建筑
        this.AddSendVo<BuildingUpgradeSendVo> (303005);
        this.AddConnect<BuildingUpgradeMessageVo, BuildingUpgradeReceive> (303006);
        //加速建造升级
        this.AddSendVo<BuildingConstructSpeedUpSendVo> (303007);
        this.AddConnect<BuildingConstructSpeedUpMessageVo, BuildingConstructSpeedUpReceive> (303008);
        //取消建造
        this.AddSendVo<CancelConstructionSendVo> (303009);
        this.AddConnect<CancelConstructionMessageVo, CancelConstructionReceive> (303010);
        //收集产出
        this.AddSendVo<HarvestProductsSendVo> (303011);
        this.AddConnect<HarvestProductsMessageVo, HarvestProductsReceive> (303012);
        //提前完成事件
        this.AddSendVo<CancelBuildEventSendVo> (303013);
        this.AddConnect<CancelBuildEventMessageVo, CancelBuildEventReceive> (303014);
        //定时器的建造完成，更新建筑信息
        this.AddConnect<BuildingConstractFinishNotifyMessageVo, BuildingConstractFinishNotifyReceive> (303015);
        //解锁栏位
        this.AddSendVo<ExtBuildSendVo> (303016);
        // The parity flips here. ExtBuildSendVo goes out on the even id 303016 and its reply is
        // 303017, then the event list request uses 303018 with reply 303019. The send id is
        // therefore not always odd.
        this.AddConnect<ExtBuildMessageVo, ExtBuildReceive> (303017);
        // 308032 and 399079 are registered between the unlock pair and the event list request.
        // 308032 gets a handler, while 399079 only maps to BuildEventInfo.
        this.AddConnect<PushBuildMessageVo, PushBuildReceive> (308032);
        this.AddMessageVo<BuildEventInfo>(399079);
        //请求建筑事件列表
        this.AddSendVo<RefreshBuildEventReq> (303018);
        this.AddConnect<RefreshBuildEventMessageVo, RefreshBuildEventReceive> (303019);
        //推送建筑信息列表
        this.AddConnect<PushBuildEventInfoMessageVo, PushBuildEventInfoReceive> (303020);

        //科技服务器  科技模块的建筑信息通过建筑信息界面就可以获取到
        this.AddSendVo<GetTechnologyListSendVo> (319001);
        // Technology uses its own 3190xx block for list, upgrade and reset. Each is a send on an
        // odd id with a handled reply on the next even id.
        this.AddConnect<GetTechnologyListMessageVo, GetTechnologyListReceive> (319002);
        //升级科技
        this.AddSendVo<UpgradeTechnologySendVo> (319003);
        this.AddConnect<UpgradeTechnologyMessageVo, UpgradeTechnologyReceive> (319004);
        //重置科技
        this.AddSendVo<ResetTechnologySendVo> (319005);
        this.AddConnect<ResetTechnologyMessageVo, ResetTechnologyReceive> (319006);

        //宝石服务器
        this.AddMessageVo<GemMessageVo>(399010);
        //升级宝石
        this.AddSendVo<UpgradeGemSendVo> (304003);
        // Gem and strategics each register one type-only 399xxx id, then a single upgrade pair:
        // 304003/304004 and 305003/305004.
        this.AddConnect<UpgradeGemMessageVo, UpgradeGemReceive> (304004);

        //战法服务器
        this.AddMessageVo<StrategicsMessageVo>(399011);
        //升级战法
        this.AddSendVo<StrategicsUpgradeSendVo> (305003);
        this.AddConnect<StrategicsUpgradeMessageVo, StrategicsUpgradeReceive> (305004);

        //玩家从Game上拉取的数据的ret中下发此数据（武将和部队用的到）
        this.AddMessageVo<GlobalPropertyMessageVo> (399051);
        this.AddConnect<PushGlobalPropertyMessageVo, PushGlobalPropertyReceive> (308031);
        //武将和队伍服务器
        this.AddMessageVo<TeamMessageVo>(399006);
        // Team and general types arrive on 399006 and 399005 with no handler. The 3020xx pairs
        // below cover general actions from upgrade at 302001/302002 through team change at
        // 302017/302018.
        this.AddMessageVo<GeneralMessageVo>(399005);
        //武将升级
        this.AddSendVo<GeneralUpgradeSendVo> (302001);
        this.AddConnect<GeneralUpgradeMessageVo, GeneralUpgradeReceive> (302002);
        //武将官职授予
        this.AddSendVo<GeneralGrantSendVo> (302003);
        this.AddConnect<GeneralGrantMessageVo, GeneralGrantReceive> (302004);
        //武将官职罢免
        this.AddSendVo<GeneralGrantRelieveSendVo> (302005);
        this.AddConnect<GeneralGrantRelieveMessageVo, GeneralGrantRelieveReceive> (302006);
        //武将羁绊镶嵌宝石
        this.AddSendVo<GeneralGemInSendVo> (302007);
        this.AddConnect<GeneralGemInMessageVo, GeneralGemInReceive> (302008);
        //武将羁绊取出宝石
        this.AddSendVo<GeneralGemOutSendVo> (302009);
        this.AddConnect<GeneralGemOutMessageVo, GeneralGemOutReceive> (302010);
        //武将羁绊穿着装备
        this.AddSendVo<GeneralEquipsInSendVo> (302011);
        this.AddConnect<GeneralEquipsInMessageVo, GeneralEquipsInReceive> (302012);
        //武将羁绊一键穿着装备
        this.AddSendVo<GeneralEquipsAllInSendVo> (302013);
        this.AddConnect<GeneralEquipsAllInMessageVo, GeneralEquipsAllInReceive> (302014);
        //武将羁绊脱掉装备
        this.AddSendVo<GeneralEquipsOutSendVo> (302015);
        this.AddConnect<GeneralEquipsOutMessageVo, GeneralEquipsOutReceive> (302016);
        //出征队伍设置
        this.AddSendVo<GeneralTeamChangeSendVo> (302017);
        this.AddConnect<GeneralTeamChangeMessageVo, GeneralTeamChangeReceive> (302018);
        //请求武将忠诚度提升
        this.AddSendVo<GeneralAddLoyalsSendVo> (302031);
        this.AddConnect<GeneralAddLoyalsMessageVo, GeneralAddLoyalsReceive> (302032);
        // The 308010 general data handler is registered between the loyalty pair 302031/302032 and
        // the robbery report ids.
        this.AddConnect<PushGeneralDataMessageVo, PushGeneralDataReceive> (308010);
        //推送武将被偷报告
        this.AddMessageVo<GeneralRobInfoMessageVo> (399052);
        this.AddConnect<GeneralRobbedNotifyMessageVo, GeneralRobbedNotifyReceive> (308030);
        // 308025 is bound to GeneralSupplyMessageVo and its handler with no request nearby. It is
        // separate from the 302037/302038 gold supplement pair that follows.
        this.AddConnect<GeneralSupplyMessageVo, GeneralSupplyReceive> (308025);
        //请求金币或元宝补充体力
        this.AddSendVo<GeneralGoldSupplementSendVo> (302037);
        this.AddConnect<GeneralGoldSupplementMessageVo, GeneralGoldSupplementReceive> (302038);
        //获取羁绊任务列表
        this.AddSendVo<GetHandBookTasksSendVo> (302033);
        this.AddConnect<GetHandBookTasksMessageVo, GetHandBookTasksReceive> (302034);
        //领取羁绊任务奖励
        this.AddSendVo<ReceiveHandBookTaskRewardSendVo> (302035);
        this.AddConnect<ReceiveHandBookTaskRewardMessageVo, ReceiveHandBookTaskRewardReceive> (302036);
        //下发招募相关物品信息
        this.AddMessageVo<RecruitItemInfoMessageVo>(399048);
        //下发武将招募信息
        this.AddMessageVo<RecruitGeneralInfoMessageVo>(399024);
        //下发武将名望招募信息
        this.AddMessageVo<RecruitRenownInfoMessageVo>(399058);
        this.AddSendVo<GetGeneralRecruitInfosSendVo> (302019);
        // The recruit info exchange on 302019/302020 comes after the three type-only recruit ids
        // 399048, 399024 and 399058. The recruit variants follow on 302021 to 302030 in odd/even
        // pairs.
        this.AddConnect<GetGeneralRecruitInfosMessageVo, GetGeneralRecruitInfosReceive> (302020);
        //武将普通招募
        this.AddSendVo<GeneralRecruitSendVo> (302021);
        this.AddConnect<GeneralRecruitMessageVo, GeneralRecruitReceive> (302022);
        //铜钱寻访
        this.AddSendVo<GeneralCoinRecruitSendVo> (302023);
        this.AddConnect<GeneralCoinRecruitMessageVo, GeneralCoinRecruitReceive> (302024);
        //锦囊寻访
        this.AddSendVo<GeneralGiftRecruitSendVo> (302025);
        this.AddConnect<GeneralGiftRecruitMessageVo, GeneralGiftRecruitReceive> (302026);
        //解除武将专栏
        this.AddSendVo<GeneralRelieveColumnSendVo> (302027);
        this.AddConnect<GeneralRelieveColumnMessageVo, GeneralRelieveColumnReceive> (302028);
        //名望寻访
        this.AddSendVo<GeneralSeniorRecruitSendVo> (302029);
        this.AddConnect<GeneralSeniorRecruitMessageVo, GeneralSeniorRecruitReceive> (302030);

        //装备服务器
        this.AddMessageVo<EquipMessageVo>(399017);
        //精炼装备
        this.AddSendVo<EquipForgeSendVo>(306001);
        // By type, the equipment pairs are EquipForge 306001/306002, EquipLevelUp 306003/306004
        // and EquipStarUp 306005/306006.
        this.AddConnect<EquipForgeMessageVo, EquipForgeReceive>(306002);
        //强化装备
        this.AddSendVo<EquipLevelUpSendVo>(306003);
        this.AddConnect<EquipLevelUpMessageVo, EquipLevelUpReceive>(306004);
        //锻造装备
        this.AddSendVo<EquipStarUpSendVo>(306005);
        this.AddConnect<EquipStarUpMessageVo, EquipStarUpReceive>(306006);

        //道具服务器
        //下发资源数据
        this.AddMessageVo<ResourceMessageVo>(399047);
        //下发道具数据
        this.AddMessageVo<ItemMessageVo>(399018);
        // Resource and item types use the type-only ids 399047 and 399018. Handled pushes on
        // 308011 and 308014 are interleaved with the 399033 show-item type.
        this.AddConnect<PushResourceMessageVo, PushResourceReceive>(308011);
        this.AddMessageVo<ShowItemMessageVo>(399033);
        this.AddConnect<PushShowItemsMessageVo, PushShowItemsReceive>(308014);
        //黑市
        this.AddSendVo<BuyReqSendVo>(327001);
        // BuyReqSendVo and the BuyWineResp types share no name. Only the ids 327001 and 327002
        // link them.
        this.AddConnect<BuyWineRespMessageVo, BuyWineRespReceive>(327002);
        //驻防服务器
        this.AddMessageVo<GuardMessageVo>(399030);
        //获取驻防队伍
        this.AddSendVo<GetGuardTreamSendVo>(307055);
        // The guard pairs run from 307055 to 307064. 307061 is a handled notification placed
        // between 307060 and 307063.
        this.AddConnect<GetGuardTreamMessageVo, GetGuardTreamReceive>(307056);
        //添加驻防武将
        this.AddSendVo<AddGuardGeneralSendVo>(307057);
        this.AddConnect<AddGuardGeneralMessageVo, AddGuardGeneralReceive>(307058);
        //召回驻防武将
        this.AddSendVo<RecallGuardGeneralSendVo>(307059);
        this.AddConnect<RecallGuardGeneralMessageVo, RecallGuardGeneralReceive>(307060);
        //补发驻防收益
        this.AddSendVo<BudgetGuardAwardSendVo>(307063);
        this.AddConnect<BudgetGuardAwardMessageVo, BudgetGuardAwardReceive>(307064);
        //驻防武将被叫回通知
        this.AddConnect<RecallNotifyMessageVo, RecallNotifyReceive>(307061);
        //邮件服务器
        this.AddMessageVo<EmailMessageVo>(399027);
        //获取邮件
        this.AddSendVo<EmailsGetSendVo> (310001);
        // The email actions use 3100xx pairs: get, delete, receive and change state. The mail push
        // is handled on 308005.
        this.AddConnect<EmailsGetMessageVo, EmailsGetReceive> (310002);
        //删除邮件
        this.AddSendVo<DelEmailsSendVo> (310003);
        this.AddConnect<DelEmailsMessageVo, DelEmailsReceive> (310004);
        //领取邮件
        this.AddSendVo<ReceiveEmailsSendVo> (310005);
        this.AddConnect<ReceiveEmailsMessageVo, ReceiveEmailsReceive> (310006);
        //修改邮件状态
        this.AddSendVo<EmailChangeStatSendVo> (310007);
        this.AddConnect<EmailChangeStatMessageVo, EmailChangeStatReceive> (310008);
        //推送邮件
        this.AddConnect<PushMailDataMessageVo, PushMailDataReceive> (308005);

        //聊天服务器
        this.AddMessageVo<ChatMessageVo>(600005);
        //获取聊天信息
        this.AddSendVo<GetChatsSendVo> (600001);
        // Chat uses the 6000xx block. 600005 is a type-only id placed before the 600001/600002 and
        // 600003/600004 pairs, 600006 has a handler, and 600007/600008 fetch a chat user's info.
        this.AddConnect<GetChatsMessageVo, GetChatsReceive> (600002);
        //发送聊天信息
        this.AddSendVo<SendChatSendVo> (600003);
        this.AddConnect<SendChatMessageVo, SendChatReceive> (600004);
        //推送聊天信息
        this.AddConnect<PushChatDataMessageVo, PushChatDataReceive> (600006);
        //聊天玩家信息
        this.AddSendVo<ChatUserInfoSendVo> (600007);
        this.AddConnect<ChatUserInfoMessageVo, ChatUserInfoReceive> (600008);

        //get玩家详情
        this.AddMessageVo<RoleDetailMessageVo>(399049);
        //get武将详情
        this.AddMessageVo<GeneralDetailMessageVo>(399050);
        //获取玩家详情信息(排行榜点击)
        this.AddSendVo<GetRoleDetailSendVo> (301027);
        // The detail lookups reuse the 301xxx range: role 301027/301028, general 301031/301032 and
        // equip 301033/301034. 399049 and 399050 are registered just before them as type-only
        // detail types.
        this.AddConnect<GetRoleDetailMessageVo, GetRoleDetailReceive> (301028);
        //获取武将详情信息(阵容点击)
        this.AddSendVo<GetGeneralDetailSendVo> (301031);
        this.AddConnect<GetGeneralDetailMessageVo, GetGeneralDetailReceive> (301032);
        //获取装备详情信息(阵容点击)
        this.AddSendVo<GetEquipDetailSendVo> (301033);
        this.AddConnect<GetEquipDetailMessageVo, GetEquipDetailReceive> (301034);

        //推送黑名单
        this.AddMessageVo<BlacklistMessageVo>(399038);
        //请求黑名单列表
        this.AddSendVo<BlackListsGetSendVo> (314001);
        // Blacklist list, add and delete occupy 314001 to 314006 in send/reply pairs, after the
        // type-only 399038.
        this.AddConnect<BlackListsGetMessageVo, BlackListsGetReceive> (314002);
        //请求加入黑名单
        this.AddSendVo<BlackListAddSendVo> (314003);
        this.AddConnect<BlackListAddMessageVo, BlackListAddReceive> (314004);
        //删除黑名单
        this.AddSendVo<BlackListDelSendVo> (314005);
        this.AddConnect<BlackListDelMessageVo, BlackListDelReceive> (314006);

        //进入城池
        this.AddSendVo<PlayerEnterSceneReqSendVo>(301005);
        // Scene enter and leave, auto dispatch and dispatch take 301005 to 301012 in send/reply
        // pairs. 308017 adds a handled dispatch tip.
        this.AddConnect<PlayerEnterSceneRespMessageVo, PlayerEnterSceneReceive>(301006);
        //离开城池
        this.AddSendVo<PlayerLeaveSceneReqSendVo>(301007);
        this.AddConnect<PlayerLeaveSceneRespMessageVo, PlayerLeaveSceneReceive>(301008);
        //设置自动部署
        this.AddSendVo<PlayerAutoDispatchSendVo>(301009);
        this.AddConnect<PlayerAutoDispatchMessageVo, PlayerAutoDispatchReceive>(301010);
        //部署武将
        this.AddSendVo<PlayerDispatchReqSendVo>(301011);
        this.AddConnect<PlayerDispatchRespMessageVo, PlayerDispatchRespReceive>(301012);
        this.AddConnect<PlayerDispatchTipMessageVo, PlayerDispatchTipReceive>(308017);
        //驻防战斗
        this.AddConnect<SceneSyncNotifyMessageVo, SceneSyncNotifyReceive>(399001);
        //请求战斗队伍详情
        this.AddMessageVo<FightRoleMessageVo>(399044);
        // Fight state arrives on several 399xxx ids bound with AddConnect rather than
        // AddMessageVo, so unlike most 399xxx ids here each gets a handler instance. These are
        // 399008, 399043 and 399009 here, 399055, 399053, 399054, 399056 and 399057 below, and
        // 399001 above.
        this.AddConnect<PushFightRoleListMessageVo, PushFightRoleListReceive>(399008);
        this.AddConnect<PushFightRoleMessageVo, PushFightRoleReceive>(399043);
        this.AddConnect<FightMonsterRefreshMessageVo, FightMonsterRefreshReceive>(399009);
        //获取战斗中玩家武将部署信息
        this.AddConnect<FightMonsterTacticsMessageVo, FightMonsterTacticsReceive>(399055);
        //获取战斗中玩家武将离场信息
        this.AddConnect<FightRoleLeaveMessageVo, FightRoleLeaveReceive>(399053);
        this.AddConnect<FightRoleAngerMessageVo, FightRoleAngerReceive>(399054);
        this.AddConnect<FightGeneralsCommanderMessageVo, FightGeneralsCommanderReceive>(399056);
        this.AddConnect<FightInfoWatchMessageVo, FightInfoWatchReceive>(399057);

        //下发战斗的触发结果（修改武将愤怒值）
        this.AddMessageVo<SkillHurtMessageVo>(399003);
        //下发战斗的触发结果（攻击，愤怒技没有parentId受击对象列表）
        this.AddMessageVo<SkillAttackMessageVo>(399002);
        //下发战斗雷达动画表现
        this.AddMessageVo<SpriteMessageVo>(399000);
        //主城战斗处理完毕的标志（战斗结果数据结构）
        this.AddConnect<FightOverNotifyMessageVo, FightOverNotifyReceive>(308016);
        //请求部署助战武将
        this.AddSendVo<PlayerFightHelperSendVo>(301013);
        // 301013/301014 and 301015/301016 fill the gap in the 3010xx series between dispatch at
        // 301011/301012 and camp select at 301017/301018.
        this.AddConnect<PlayerFightHelperMessageVo, PlayerFightHelperReceive>(301014);
        //请求技能战阵列表
        this.AddSendVo<PlayerTacticsReqSendVo>(301015);
        this.AddConnect<PlayerTacticsRespMessageVo, PlayerTacticsRespReceive>(301016);
        //推送城池攻城信息
        this.AddConnect<AtkCityInfoMessageVo, AtkCityInfoReceive>(399014);
        //领取按排名领取攻城排行奖励
        this.AddSendVo<ReciveAtkCityRankAwardSendVo> (307023);
        this.AddConnect<ReciveAtkCityRankAwardMessageVo, ReciveAtkCityRankAwardReceive> (307024);
        //请求部队内物品
        this.AddSendVo<PlayerFightItemReqSendVo>(301025);
        // UseItemNotify, on the next line, does not end in Receive. It still has to derive from
        // BaseReceive and have a parameterless constructor, or the AddConnect constraint rejects
        // it at compile time.
        this.AddConnect<PlayerFightItemRespMessageVo, PlayerFightItemRespReceive>(301026);
        //下发使用组队道具消息
        this.AddConnect<UseItemMessageVo, UseItemNotify>(308050);

        //郡守
        this.AddMessageVo<TownMessageVo>(399020);
        //下发推送城池信息（驻防，加成相关数据）
        this.AddMessageVo<CityInfoMessageVo>(399016);
        // The city data has a single fetch, GetCityInfo on 307035/307036, and a list fetch,
        // GetCityInfos on 307037/307038. The alliance camps pair 307005/307006 sits between them.
        this.AddSendVo<GetCityInfoSendVo> (307035);
        this.AddConnect<GetCityInfoMessageVo, GetCityInfoReceive> (307036);
        this.AddSendVo<GetAllianceCampsSendVo> (307005);
        this.AddConnect<GetAllianceCampsMessageVo, GetAllianceCampsReceive> (307006);
        this.AddSendVo<GetCityInfosSendVo> (307037);
        this.AddConnect<GetCityInfosMessageVo, GetCityInfosReceive> (307038);
        //攻城战投票信息
        this.AddMessageVo<AtkCityVoteInfoMessageVo>(399021);
        //显示投票界面
        this.AddSendVo<IsCanVoteSendVo>(307009);
        // The vote exchange uses 307011/307012. IsCanVoteSendVo on 307009 is registered just above
        // as a send on its own.
        this.AddSendVo<AtkCityTaskVoteSendVo> (307011);
        this.AddConnect<AtkCityTaskVoteMessageVo, AtkCityTaskVoteReceive> (307012);
        this.AddConnect<CityDataPushMsgMessageVo, CityDataPushMsgReceive> (308003);
        //请求任务事件委派信息
        this.AddSendVo<GetGAGatherEventSendVo> (307043);
        // Delegation uses three pairs in a row, 307043 to 307048, with the type-only 399025
        // registered between the first two.
        this.AddConnect<GetGAGatherEventMessageVo, GetGAGatherEventReceive> (307044);
        //推送任务委派信息
        this.AddMessageVo<GAGatherApplyInfoMessageVo>(399025);
        //请求申请委派
        this.AddSendVo<GetGAGatherApplyInfoSendVo> (307045);
        this.AddConnect<GetGAGatherApplyInfoMessageVo, GetGAGatherApplyInfoReceive> (307046);
        //处理申请委派
        this.AddSendVo<ApprovalGAGatherApplySendVo> (307047);
        this.AddConnect<ApprovalGAGatherApplyMessageVo, ApprovalGAGatherApplyReceive> (307048);
        //请求任务事件列表
        this.AddConnect<GAGatherDataPushMsgMessageVo, GAGatherDataPushMsgReceive> (308004);
        // ExecGA on 307041/307042 comes after the 308004 handler, although its ids are lower than
        // the delegation pairs above.
        this.AddSendVo<ExecGASendVo> (307041);
        this.AddConnect<ExecGAMessageVo, ExecGAReceive> (307042);
        //内政任务执行进度推送
        this.AddMessageVo<GoveAffProgressInfoMessageVo>(399026);
        //内政事件到期通知
        this.AddConnect<GAExeFinishPushMsgMessageVo, GAExeFinishPushMsgReceive>(308006);
        //请求攻城明细
        this.AddConnect<GetAtkCityTaskVotesInfoRespMessageVo, GetAtkCityTaskVotesInfoRespReceive>(307008);
        //推送攻城扰动
        this.AddConnect<CityInterruptNotifyMessageVo, CityInterruptNotifyReceive>(308038);
        //下发驻防日志信息
        this.AddMessageVo<NDItemMessageVo>(399023);
        //请求驻防日志
        this.AddSendVo<GetNDItemsSendVo> (307025);
        // The ND item fetch, contract and award pairs use 307025 to 307030, after the type-only
        // 399023.
        this.AddConnect<GetNDItemsMessageVo, GetNDItemsReceive> (307026);
        //下达每日抽查
        this.AddSendVo<NDConstractSendVo> (307027);
        this.AddConnect<NDConstractMessageVo, NDConstractReceive> (307028);
        // The cancel pair 307053/307054 is registered right after 307027/307028 even though its
        // ids are much higher. Id order and listing order are independent.
        this.AddSendVo<CancelNDConstractSendVo> (307053);
        this.AddConnect<CancelNDConstractMessageVo, CancelNDConstractReceive> (307054);
        //领取每日抽查奖励
        this.AddSendVo<ReciveNDAwardSendVo> (307029);
        this.AddConnect<ReciveNDAwardMessageVo, ReciveNDAwardReceive> (307030);
        //领取庄园税收
        this.AddSendVo<TackManorSendVo> (307031);
        this.AddConnect<TackManorMessageVo, TackManorReceive> (307032);
        //推送驻防日志
        this.AddConnect<NDItemChangedNotifyMessageVo, NDItemChangedNotifyReceive> (308020);
        //请求刷新侍卫
        this.AddSendVo<RefreshInroReqSendVo>(307065);
        this.AddConnect<RefreshInroRespMessageVo, RefreshInroRespReceive>(307066);

        //推送攻城信息
        this.AddMessageVo<AtkCityAwardInfoMessageVo>(399041);
        //推送攻城奖励
        this.AddConnect<AtkCityAwardInfoNotifyMessageVo, AtkCityAwardInfoNotifyReceive>(307013);
        //获取当前攻城领取状态
        this.AddSendVo<GetAtkCityAwardContentReqSendVo>(307017);
        // The attack-city award status and claim use 307017/307018 and 307019/307020. 307013 is a
        // handled notification and 399041 is type-only.
        this.AddConnect<GetAtkCityAwardContentRespMessageVo, GetAtkCityAwardContentRespReceive>(307018);
        //请求领取奖励
        this.AddSendVo<ReceiveAtkCityAwardReqSendVo>(307019);
        this.AddConnect<ReceiveAtkCityAwardRespMessageVo, ReceiveAtkCityAwardRespReceive>(307020);
        //推送军功内容
        this.AddMessageVo<MeritMessageVo>(399013);
        //推送军功领取的结果（可以领取的军功任务列表。已达成的数量）
        this.AddMessageVo<MilitaryMessageVo>(399029);
        //放弃军功领取
        this.AddSendVo<MilitarysGiveUpSendVo>(309011);
        // The military and merit pairs share the 3090xx block: give up 309011/309012, receive
        // 309013/309014, info 309015/309016, reward 309003/309004 and claim 309021/309022.
        this.AddConnect<MilitarysGiveUpMessageVo, MilitarysGiveUpReceive>(309012);
        //领取军功
        this.AddSendVo<MilitarysReceiveSendVo>(309013);
        this.AddConnect<MilitarysReceiveMessageVo, MilitarysReceiveReceive>(309014);
        //推送军功内容
        this.AddConnect<PushMilitarysDataMessageVo, PushMilitarysDataReceive>(308008);
        // CoinAddMessageVo on 399031 is type-only and has no id link to the merit pairs around it.
        this.AddMessageVo<CoinAddMessageVo>(399031);
        //获取军功内容
        this.AddSendVo<MeritInfoSendVo>(309015);
        this.AddConnect<MeritInfoMessageVo, MeritInfoReceive>(309016);
        //领取军功
        this.AddSendVo<MeritRewardSendVo>(309003);
        this.AddConnect<MeritRewardMessageVo, MeritRewardReceive>(309004);
        //推送军功数据
        this.AddConnect<PushMeritDataMessageVo, PushMeritDataReceive>(308013);
        //请求领取军功
        this.AddSendVo<ClaimCreditReqSendVo>(309021);
        this.AddConnect<ClaimCreditRespMessageVo, ClaimCreditRespReceive>(309022);
        //推送贸易队列数据
        this.AddMessageVo<TradeQueueMessageVo>(399028);
        this.AddConnect<PushCityTradeMessageVo, PushCityTradeReceive>(308037);
        //开启贸易
        this.AddSendVo<StartTradeReqSendVo>(309019);
        // Trade start uses 309019/309020 and trade receive uses 309005/309006, in the same 3090xx
        // block as the merit pairs. 399028 is type-only, and 308037 and 308007 have handlers.
        this.AddConnect<StartTradeRespMessageVo, StartTradeRespReceive>(309020);
        //领取贸易
        this.AddSendVo<ReceiveTradeReqSendVo>(309005);
        this.AddConnect<ReceiveTradeRespMessageVo, ReceiveTradeRespReceive>(309006);
        this.AddConnect<PushTradeQueueMessageVo, PushTradeQueueReceive>(308007);

        //推送活动信息
        this.AddMessageVo<DBOActivityInfoMessageVo>(399034);
        this.AddMessageVo<TaskMessageVo>(399035);
        //领取奖励接⼝
        this.AddSendVo<ReceiveAwardSendVo> (311005);
        // The activity reward pair is 311005/311006. The start and stop notifications on 311100
        // and 311101 are handler-only, with no request.
        this.AddConnect<ReceiveAwardMessageVo, ReceiveAwardReceive> (311006);
        //活动开始通知
        this.AddConnect<ActivityStartNotifyMessageVo, ActivityStartNotifyReceive> (311100);
        //活动结束通知
        this.AddConnect<ActivityStopNotifyMessageVo, ActivityStopNotifyReceive> (311101);
        this.AddMessageVo<RewardConfigMessageVo>(399036);
        this.AddConnect<PushActivityTaskDataMessageVo, PushActivityTaskDataReceive> (308015);
        //获取任务信息
        this.AddSendVo<GetActivityTasksReqSendVo> (311007);
        this.AddConnect<GetActivityTasksRespMessageVo, GetActivityTasksRespReceive> (311008);
        //全服活动信息
        this.AddMessageVo<InsActivityInfoMessageVo>(399059);
        //本服活动信息
        this.AddMessageVo<Act_insideMessageVo>(399066);
        //全服活动开启通知
        this.AddConnect<InsActivityStartNotifyMessageVo, InsActivityStartNotifyReceive> (311102);

        //限时神秘商店开启通知
        this.AddSendVo<SgmlXFReqSendVo> (322000);
        // From here several pairs start on an even id, with the reply one above: 322000/322001,
        // 322002/322003, 322004/322005, 324000/324001 and 323000/323001.
        this.AddConnect<SgmlXFRespMessageVo, SgmlXFRespReceive> (322001);
        //Qian分抽奖开启通知
        this.AddSendVo<SgmlQFReqSendVo> (322002);
        this.AddConnect<SgmlQFRespMessageVo, SgmlQFRespReceive> (322003);
        //Qian分抽奖开启通知
        this.AddSendVo<SgmlBuyQJReqSendVo> (322004);
        this.AddConnect<SgmlBuyQJRespMessageVo, SgmlBuyQJRespReceive> (322005);

        //兵符兑换请求
        this.AddSendVo<TYJYBuyReqSendVo> (324000);
        this.AddConnect<TYJYBuyRespMessageVo, TYJYBuyRespReceive> (324001);
        //兵符配置信息推送
        this.AddConnect<PushActivityConfigMessageVo, PushActivityConfigReceive>(308035);

        //cdk兑换
        this.AddSendVo<cdkReqSendVo>(323000);
        this.AddConnect<cdkRespMessageVo, cdkRespReceive>(323001);

        //体力服务器
        //获取体力信息
        this.AddSendVo<GetVitalityInfoSendVo> (312001);
        // Vitality uses 312001 to 312004 in pairs, and 312005 is a handler-only task change id in
        // the same block.
        this.AddConnect<GetVitalityInfoMessageVo, GetVitalityInfoReceive> (312002);
        //领取奖励
        this.AddSendVo<ReceiveVitalityAwardSendVo> (312003);
        this.AddConnect<ReceiveVitalityAwardMessageVo, ReceiveVitalityAwardReceive> (312004);
        this.AddConnect<VitalTaskChangedNotifyMessageVo, VitalTaskChangedNotifyReceive> (312005);

        //祭祀服务器
        this.AddMessageVo<SacrificMessageVo>(399037);
        //获取祭祀列表
        this.AddSendVo<GetSacrificesSendVo> (313001);
        // Sacrifice list and start are 313001/313002 and 313003/313004, after the type-only
        // 399037.
        this.AddConnect<GetSacrificesMessageVo, GetSacrificesReceive> (313002);
        //进行祭祀
        this.AddSendVo<StartSacrificeSendVo> (313003);
        this.AddConnect<StartSacrificeMessageVo, StartSacrificeReceive> (313004);

        //副本服务器
        //获取副本信息
        this.AddMessageVo<DupInfoMessageVo>(399039);
        // The duplicate data uses a type-only 399039 plus the 316001/316002 exchange. The team
        // pairs continue through 316010.
        this.AddSendVo<GetDupInfosReqSendVo> (316001);
        this.AddConnect<GetDupInfosRespMessageVo, GetDupInfosRespReceive> (316002);
        //下一波怪
        this.AddConnect<DuplicateNextLevelNotifyMessageVo, DuplicateNextLevelNotifyReceive> (308018);
        //进入下一波
        this.AddSendVo<DupSceneEnterFinishUPNotifySendVo> (308019);
        //获取副本推荐队伍
        this.AddSendVo<GetDupTeamReqSendVo> (316003);
        // 308019 above is the only 308xxx id in this method registered as a send type rather than
        // with a handler. It sits next to the 308018 handler.
        this.AddConnect<GetDupTeamRespMessageVo, GetDupTeamRespReceive> (316004);
        //设置副本推荐队伍
        this.AddSendVo<SetDupTeamReqSendVo> (316005);
        this.AddConnect<SetDupTeamRespMessageVo, SetDupTeamRespReceive> (316006);
        //一键设置副本推荐队伍
        this.AddSendVo<FastSetDupTeamReqSendVo> (316007);
        this.AddConnect<FastSetDupTeamRespMessageVo, FastSetDupTeamRespReceive> (316008);
        //更换副本推荐队伍
        this.AddSendVo<ChangedTeamIndexReqSendVo> (316009);
        this.AddConnect<ChangedTeamIndexRespMessageVo, ChangedTeamIndexRespReceive> (316010);

        //战斗结束
        this.AddConnect<DuplicateFightOverNotifyMessageVo, DuplicateFightOverNotifyReceive> (308024);
        //获取推荐队伍
        this.AddConnect<DuplicateTeamNotifyMessageVo, DuplicateTeamNotifyReceive> (308028);
        //推送副本怪物数量变化
        this.AddConnect<DupMonsterRemaingPushMessageVo, DupMonsterRemaingPushReceive> (308027);
        //推送副本开启时间
        this.AddConnect<DupSceneLevelStartTimeNotifyMessageVo, DupSceneLevelStartTimeNotifyReceive> (308029);
        //翻牌
        this.AddSendVo<PurchaseDupReqSendVo> (325004);
        // The purchase pair 325004/325005 shares the 325xxx block with the VIP gift pairs 325000
        // to 325003 registered further down, so one id block can be split across sections.
        this.AddConnect<PurchaseDupRespMessageVo, PurchaseDupRespReceive> (325005);
        //副本任务奖励
        this.AddSendVo<GetDupMainTaskInfoReqSendVo> (316011);
        this.AddConnect<GetDupMainTaskInfoRespMessageVo, GetDupMainTaskInfoRespReceive> (316012);
        this.AddSendVo<ReceiveDupMainTaskRewardReqSendVo> (316013);
        // The main task info and reward pairs continue the duplicate block on 316011 to 316014.
        this.AddConnect<ReceiveDupMainTaskRewardRespMessageVo, ReceiveDupMainTaskRewardRespReceive> (316014);

        //排行服务器
        this.AddSendVo<GetRankMetaReqSendVo> (318001);
        // Rank meta and rank lists use 318001 to 318004, and 399061 follows as a type-only rank
        // type.
        this.AddConnect<GetRankMetaRespMessageVo, GetRankMetaRespReceive> (318002);
        this.AddSendVo<GetRankReqSendVo> (318003);
        this.AddConnect<GetRankRespMessageVo, GetRankRespReceive> (318004);
        //推举排行信息
        this.AddMessageVo<RankMessageVo>(399061);

        //远征相关
        this.AddMessageVo<ExpedInfoMessageVo>(399062);
        // 399062 and 399042 are type-only. The expedition actions use 315001 to 315008, and
        // 308022, 308023, 308033 and 308034 are handler-only.
        this.AddMessageVo<ExpedPlayerMessageVo>(399042);
        //请求可远征目标
        this.AddSendVo<GetCanAtkPlayersReqSendVo> (315001);
        this.AddConnect<GetCanAtkPlayersRespMessageVo, GetCanAtkPlayersRespReceive> (315002);
        //挑战
        this.AddSendVo<ChallengeReqSendVo> (315003);
        this.AddConnect<ChallengeRespMessageVo, ChallengeRespReceive> (315004);
        //抢夺
        this.AddSendVo<AgainstReqSendVo> (315005);
        this.AddConnect<AgainstRespMessageVo, AgainstRespReceive> (315006);
        //撤退
        this.AddSendVo<RetreatReqSendVo> (315007);
        this.AddConnect<RetreatRespMessageVo, RetreatRespReceive> (315008);
        //出战通知
        this.AddConnect<BeChallengeNotifyMessageVo, BeChallengeNotifyReceive> (308022);
        //远征战结束
        this.AddConnect<ExpedFightFinishNotifyMessageVo, ExpedFightFinishNotifyReceive> (308023);
        //pvp可被攻击信息推送
        this.AddConnect<ExpedInfoPushMessageVo, ExpedInfoPushReceive> (308033);
        //pvp进入战斗阶段
        this.AddConnect<ExpedFightStartNofityMessageVo, ExpedFightStartNofityReceive> (308034);

        //启动罐子服务器
        this.AddSendVo<OpenTreasureChestsReqSendVo> (317001);
        // The treasure chest pair on 317001/317002 is the only registration in the 317xxx block.
        this.AddConnect<OpenTreasureChestsRespMessageVo, OpenTreasureChestsRespReceive> (317002);

        //更改名字
        this.AddSendVo<ReNameReqSendVo> (301037);
        // Rename returns to the 301xxx range with 301037/301038.
        this.AddConnect<ReNameRespMessageVo, ReNameRespReceive> (301038);

        //新手引导
        this.AddSendVo<GuideOptSendVo>(320001);
        // The guide operation pair is 320001/320002.
        this.AddConnect<GuideOptMessageVo, GuideOptReceive>(320002);
        //第三方充值玩家详情
        //推送shopInfo
        //商城服务
        this.AddMessageVo<RechargeInfoMessageVo>(399065);
        // Recharge data is type-only on 399065. Payment notifications have a handler on 321000,
        // and orders use 321001/321002.
        this.AddConnect<PayNotifyMessageVo, PayNotifyReceive> (321000);
        //获取订单
        this.AddSendVo<GetOrderReqSendVo>(321001);
        this.AddConnect<GetOrderRespMessageVo, GetOrderRespReceive>(321002);
        //获取vip礼包信息
        this.AddSendVo<GetGiftBagInfoReqSendVo>(325000);
        this.AddConnect<GetGiftBagInfoRespMessageVo, GetGiftBagInfoRespReceive>(325001);
        //请求领取vip礼包
        this.AddSendVo<ReceiveVipGiftReqSendVo>(325002);
        // The VIP gift info and claim pairs use 325000 to 325003, below the purchase pair
        // registered earlier.
        this.AddConnect<ReceiveVipGiftRespMessageVo, ReceiveVipGiftRespReceive>(325003);

        //战旗相关
        //下发玩家战旗信息
        this.AddConnect<MilitiaryFlagMessageVo, MilitiaryFlagReceive>(399067);
        //下发玩家经验旗信息
        this.AddConnect<ExpFlagMessageVo, ExpFlagReceive>(399068);
        //推送属性旗信息
        this.AddConnect<PushPropFlagsMessageVo, PushPropFlagsReceive>(308036);
        //下发使用属性旗
        this.AddSendVo<UseExpFlagReqSendVo>(326001);
        // By type, 326001/326002 carry the exp flag use and 326003/326004 the military flag use.
        // 399067 and 399068 above are 399xxx ids bound with a handler.
        this.AddConnect<UseExpFlagRespMessageVo, UseExpFlagRespReceive>(326002);
        //下发使用经验旗
        this.AddSendVo<UseMilitaryFlagReqSendVo>(326003);
        this.AddConnect<UseMilitaryFlagRespMessageVo, UseMilitaryFlagRespReceive>(326004);

        //下发调查问卷
        this.AddSendVo<GetQuestionsReqSendVo>(328001);
        // The questionnaire fetch, submit and contact pairs run 328001 to 328006.
        this.AddConnect<GetQuestionsRespMessageVo, GetQuestionsRespReceive>(328002);
        //提交调查问卷
        this.AddSendVo<SubmitQuestionReqSendVo>(328003);
        this.AddConnect<SubmitQuestionRespMessageVo, SubmitQuestionRespReceive>(328004);
        //提交客服联系信息
        this.AddSendVo<SubmitContactReqSendVo>(328005);
        this.AddConnect<SubmitContactRespMessageVo, SubmitContactRespReceive>(328006);

        //三国战协议
        this.AddMessageVo<DupWarInfoMessageVo>(399069);
        // The dup war data has a type-only 399069 and a handled id on 308039. The decisive fight
        // ids 308041 to 308043 are handler-only.
        this.AddConnect<PushDupWarMessageVo, PushDupWarReceive>(308039);
        //战斗数据更新
        this.AddConnect<DecisiveFightDataMessageVo, DecisiveFightDataReceive>(308041);
        //迭代结束通知
        this.AddConnect<DecisiveFightOverMessageVo, DecisiveFightOverNotifyReceive>(308042);
        //迭代开启通知
        this.AddConnect<OpenDecisiveFightMessageVo, OpenDecisiveFightNotifyReceive>(308043);
        
        //战斗鼓舞
        this.AddSendVo<CheerReqSendVo>(301035);
        // The cheer pair uses 301035/301036 and its handler is named CheerReceive.
        this.AddConnect<CheerRespMessageVo, CheerReceive>(301036);
        
        //国战开启通知
        this.AddConnect<OpenCountryWarMessageVo, OpenCountryWarNotifyReceive>(308044);

        //下发玩家征服度相关数据，包括征服度、称号等
        this.AddConnect<ConquerMessageVo, GetConquerDataRsp>(308045);

        //领取征服度奖励
        this.AddSendVo<GetConquerRewardReq>(307067);
        // Several handlers in this part do not end in Receive (GetConquerDataRsp,
        // GetConquerRewardRsp, ExchangeResp, RefreshStoreResp). The BaseReceive constraint on
        // AddConnect still applies to all of them.
        this.AddConnect<GetConquerRewardMsgVo, GetConquerRewardRsp>(307068);
        
        //下发商店中的物品信息
        this.AddConnect<StoreBuyInfoMessage, StoreBuyInfoSyn>(399071);

        //兑换指定商店指定商品
        this.AddSendVo<ExchangeReq>(327003);
        // Exchange 327003/327004 and refresh 327005/327006 continue the 327xxx block begun by the
        // buy pair 327001/327002 far above.
        this.AddConnect<ExchangeRspMsgVo,ExchangeResp>(327004);

        //下发商店信息
        this.AddMessageVo<StoreInfo>(399072);

        //请求刷新商店
        this.AddSendVo<RefreshStoreReq>(327005);
        this.AddConnect<RefreshStoreMessageVo, RefreshStoreResp>(327006);

        //下发军旗信息
        this.AddMessageVo<ArmyFlagMessageVo>(399070);
        // The army flag data is type-only on 399070 and has a handler on 308040. The upgrade and
        // change pairs follow on 329001 to 329004.
        this.AddConnect<ArmyFlagPushMessageVo, ArmyFlagPushReceive>(308040);
        
        //请求军旗升阶
        this.AddSendVo<UpgradeArmyFlagReqSendVo>(329001);
        this.AddConnect<UpgradeArmyFlagRespMessageVo, UpgradeArmyFlagRespReceive>(329002);
        
        //请求军旗升级
        this.AddSendVo<ChangeArmyFlagReqSendVo>(329003);
        this.AddConnect<ChangeArmyFlagRespMessageVo, ChangeArmyFlagRespReceive>(329004);

        this.AddSendVo<ReciveAchiveRewardReq>(331001);
        // The achievement reward uses 331001/331002. 308047 binds achievement task data to a
        // handler named AchiveTaskPush.
        this.AddConnect<ReciveAchiveRewardMessageVo, ReceiveAchiveRewardRsp>(331002);

        //成就数据推送
        this.AddConnect<AchiveTaskPushMessageVo, AchiveTaskPush>(308047);
        
        //武将羁绊通知
        this.AddConnect<GeneralFetterNotifyMsgVo,GeneralFetterNotify>(308053);

        //月卡
        this.AddMessageVo<MonthCardMessageVo>(399073);
        // Month card data is type-only on 399073, has a handler on 308046, and its reward pair is
        // 330001/330002.
        this.AddConnect<MonthCardPushMessageVo, MonthCardPushReceive>(308046);
        //月卡领取奖励
        this.AddSendVo<MonthCardRewardReqSendVo>(330001);
        this.AddConnect<MonthCardRewardRespMessageVo, MonthCardRewardRespReceive>(330002);

        //下发俸禄信息
        this.AddConnect<FiefSalaryMessageVo, FiefSalaryReceive>(399074);
        
        //领取俸禄奖励
        this.AddSendVo<ReceiveSalaryRewardReqSendVo>(307069);
        // Salary data is bound with a handler on 399074, and the salary reward pair is
        // 307069/307070.
        this.AddConnect<ReceiveSalaryRewardRespMessageVo, ReceiveSalaryRewardRespReceive>(307070);
        
        //下发登陆麦芽信息
        this.AddMessageVo<GrainPrintingMessageVo>(399076);

        //下发转盘信息
        this.AddMessageVo<WheelDiscMessageVo>(399077);
        
        //升级麦芽
        this.AddSendVo<GrainPrintingUpgradeSendVo>(333001);
        // The grain printing and wheel disc actions use 333001 to 333008 in send/reply pairs. The
        // type-only 399076 and 399077 come before them, and 308051 has a handler.
        this.AddConnect<GrainPrintingUpgradeMessageVo,UpgradeGrainPrintingReceive>(333002);

        //操作麦芽
        this.AddSendVo<GrainPrintingOperateAllSendVo>(333003);
        this.AddConnect<GrainPrintingOperateAllMessageVo,GrainPrintingOperateAllReceive>(333004);
        
        //卸载麦芽
        this.AddSendVo<UnInstallGrainPrintSendVo>(333005);
        this.AddConnect<UnInstallGrainPrintMessageVo,UnInstallGrainPrintReceive>(333006);
        
        //解锁位置
        this.AddSendVo<UnlockWheelDiscSlotSendVo>(333007);
        this.AddConnect<UnlockWheelDiscSlotMessageVo,UnlockWheelDiscSlotReceive>(333008);

        //推送转盘变动
        this.AddConnect<PushWheelDiscMessageVo,PushWheelDiscReceive>(308051);
        
        //下发每月登陆信息
        this.AddMessageVo<MonthLoginMessageVo>(399078);
        //推送月登录通知
        this.AddConnect<PushMonthLoginMessageVo,PushMonthLoginReceive>(308052);
        
        //请求月登陆签到
        this.AddSendVo<MonthLoginReqSendVo>(311009);
        // Month login has a type-only 399078, a handler on 308052, and the pairs 311009/311010 and
        // 311011/311012.
        this.AddConnect<MonthLoginRespMessageVo, MonthLoginRespReceive>(311010);
        
        //累计签到领取奖励请求
        this.AddSendVo<ReceiveAccSignAwardReqSendVo>(311011);
        this.AddConnect<ReceiveAccSignAwardRespMessageVo, ReceiveAccSignAwardRespReceive>(311012);
        
        //下发财神相关信息
        this.AddMessageVo<AideInfoMessageVo>(399075);
        //请求更新财神分配策略
        this.AddSendVo<UpdateAideConfigReqSendVo>(332001);
        // The aide data is type-only on 399075, its two actions use 332001 to 332004, and 308048
        // and 308049 are the last handler-only ids registered.
        this.AddConnect<UpdateAideConfigRespMessageVo,UpdateAideConfigRespReceive>(332002);
        //领取财神攻城奖励
        this.AddSendVo<ReceiveAideAtkCityAwardReqSendVo>(332003);
        this.AddConnect<ReceiveAideAtkCityAwardRespMessageVo,ReceiveAideAtkCityAwardRespReceive>(332004);
        //财神积累攻城奖励推送
        this.AddConnect<AideAtkCityAwardAddNotifyMessageVo,AideAtkCityAwardAddNotifyReceive>(308048);
        //财神爷攻城奖励配置改变推送
        this.AddConnect<PrivilegeUpdateNotifyMessageVo, PrivilegeUpdateNotifyReceive>(308049);
    }

    #region 注册协议

    // 注册接收与处理
    private void AddConnect<TBaseMessageVo, TBaseReceive>(int p) where TBaseMessageVo : BaseMessageVo where TBaseReceive : BaseReceive, new()
    {
        // Binds both halves of an incoming id: a new handler instance first, then the message
        // type, both registered with ReceiveManager under the same id p. Unlike AddMessageVo used
        // alone, this requires TBaseReceive to be constructible.
        this.AddReceive<TBaseReceive>(p);
        this.AddMessageVo<TBaseMessageVo>(p);
    }

    // 注册接受数据
    private void AddReceive<TBaseReceive>(int p) where TBaseReceive : BaseReceive, new()
    {
        // Each call creates its own handler instance, so two ids that share a handler type still
        // get separate objects. The new() constraint is what allows this construction.
        TBaseReceive t = new TBaseReceive();
        ReceiveManager.Ins.AddReceive(p, t);
    }

    // 注册处理接受的数据
    private void AddMessageVo<TBaseMessageVo>(int p) where TBaseMessageVo : BaseMessageVo
    {
        // Only the Type object is passed, so TBaseMessageVo needs no constructor constraint, and
        // this method constructs no message object.
        ReceiveManager.Ins.AddProtocolMessageVo(p, typeof(TBaseMessageVo));
    }

    // 注册发送的数据
    private void AddSendVo<TBaseSendVo>(int p) where TBaseSendVo :BaseSendVo
    {
        // The argument order is reversed compared with the other two ReceiveManager calls: the
        // type comes first and the id second, mapping an outgoing type to its id rather than an id
        // to a type.
        ReceiveManager.Ins.AddSendVoProtocol(typeof(TBaseSendVo), p);
    }

    #endregion

    #endregion
}
