/*
 * Shared enumerations and delegate types for the client: UI control kinds, per-mediator integer
 * levels, the numeric message IDs exchanged with the server, and small status sets for trade,
 * rewards, skills, ranks and system unlocks. Only types are declared here, so each member's
 * integer is what has to stay fixed; renaming a member is less risky than changing its number. The
 * System import supplies the Flags attribute on SkillLockFlagType. Several enums add alias members
 * that reuse another member's value. A few start above zero, so their default of 0 names no
 * member.
 */
using System;

//控件的所有类型。特别的,GameObject是指的空物体,GameObject可以是任意控件
public enum eComponentType
{
    /// <summary>
    /// Members after GameObject take implicit values one above the previous, so Sprite is 1,
    /// Checkbox is 9 and Grid is 12. Inserting a member in the middle shifts every later value,
    /// which matters wherever these are stored as integers.
    /// </summary>
    GameObject = 0,
    Sprite,
    Button,
    Input,
    Label,
    PopupList,
    ProgressBar,
    ScrollBar,
    Slider,
    Checkbox,//目前是时候要售出子元素的CheckedType来区分 总共的元素是element
    ScrollPanel,
    Texture,
    Grid,//数组，有些用作容器
}

/// <summary>
/// Each mediator gets an explicit integer, and the values rise strictly in declaration order from 0
/// to 165 with gaps (2, 4, 19, 37 and others are unused). A new member can take a free gap without
/// renumbering its neighbours, and comparing two members' values orders them as declared.
/// </summary>
public enum eMediatorDepth
{
    StartMediator = 0,
    LaunchMediator = 1,
    LoginMediator = 3,
    RoleCreateMediator = 5,
    RoleSelectMediator = 6,
    SceneMapMediator = 7,
    BattleMediator = 8,
    SmallMapMediator = 9,
    QuestMediator = 10,
    BuildingMediator = 11,
    WorldMapMediator = 12,
    MainMediator = 13,
    MenuMediator = 14,
    MilitaryExploitsMediator = 15,
    BuildingInfoMediator = 16,
    BuildingExtendMediator = 17,
    BuildingTechnologyMediator = 18,
    BuildingTechnologyInfoMediator = 20,
    AdvertisementMediator = 21,
    WorldTownInfoMediator = 22,
    SevenDayActivityMediator = 23,
    ActivityMediator = 24,
    ActivityRewardMediator = 26,
    ShopActivityMediator = 27,
    FirstRechargeActivityMediator = 28,
    ThreeVisitGrassHouseMediator = 29,
    PeachSwornActivityMediator = 30,
    PeachSwornRewardMediator = 31,
    SilverTurntableMediator = 32,
    ThreeVisitOtherRewardMediator = 33,
    AffairEventInfoMediator = 34,
    GovernmentAffairsInteralRefresh = 35,
    BagMediator = 36,
    BagSelectBoxRewardMediator = 38,
    ChangeNameCardMediator = 39,
    VitalityMediator = 40,
    TestMediator = 41,
    FiefBuildingMediator = 42,
    SacrificeMediator = 43,
    PlayerInfoMediator = 44,
    ConsumeCoinMediator = 45,
    RecruitMediator = 47,
    InstanceMediator = 48,
    ThreeKindomsWarMediator = 50,
    ThreeKindomsLevelMediator = 52,
    ThreeKindomsLevelInfoMediator = 54,
    ThreeKindomsLevelRewardMediator = 56,
    StrategicsMediator = 57,
    EquipMediator = 58,
    GuardMediator = 59,
    GuardAwardMediator = 60,
    AssistantMediator = 61,
    AtkTaskMediator = 62,
    MonthCardMediator = 63,
    SignMediator = 64,
    FlagMediator = 65,
    FlagActivityMediator = 66,
    QuestionnaireMediator = 67,
    WorldAtkTownRewardMediator = 68,
    WorldAtkTownRewardTipMediator = 69,
    RecruitSuccessMediator = 70,
    FaceBookMediator = 71,
    GrainPrintingMediator = 72,
    MonthLoginMediator = 73,
    BuildMediator = 74,
    CampSelectMediator = 75,
    GuideInstanceMediator = 76,
    InstanceDetailMediator = 77,
    InstanceBattleArrayMediator = 78,
    InstanceChangeTeamMediator = 80,
    InstanceLevelMediator = 81,
    GuardGeneralMediator = 82,
    RecruitAdvancedMediator = 83,
    RecruitRenownMediator = 84,
    MapMediator = 85,
    ChainQuestMediator = 86,
    TrialQuestMediator = 87,
    ExpeditionMediator = 88,
    ExpeditionAcceptMediator = 90,
    TownBattleResultMediator = 91,
    InstanceBattleResultMediator = 92,
    GemMediator = 94,
    AchieveMediator = 95,
    RechargeMediator = 98,
    VipMediator = 100,
    ResourcesMediator = 101,
    RankMediator = 102,
    RankActivityMediator = 103,
    FiefSalaryMediator = 104,
    CountryWarMediator = 105,
    ConquerMediator = 106,
    PrestigeShopMediator = 107,
    ChatMediator = 108,
    ChatBlacklistMediator = 110,
    ChatRoleInfoMediator = 111,
    RoleUpgradeMediator = 112,
    RoleIntroMediator = 113,
    AliianceMediator = 114,
    AllianceTipMediator = 115,
    WorldLevelMediator = 116,
    ArenaMediator = 117,
    ArenaInfoMediator = 120,
    GeneralTeamMediator = 122,
    GeneralInfoMediator = 124,
    ResourcesMediatorCopy = 125,
    GeneralTeamChangeMediator = 126,
    EmailMediator = 127,
    EquipInfoMediator = 128,
    GeneralEquipInMediator = 129,
    HandbookMediator = 130,
    GeneralIntroMediator = 132,
    GeneralGemInMediator = 133,
    GeneralEquipSuitMediator = 134,
    GeneralEquipReinforceMediator = 135,
    ItemInfoMediator = 136,
    GemInfoMediator = 137,
    FlagInfoMediator = 138,
    FlagGainMediator = 139,
    AchieveReachMediator = 140,
    GrainPrintInfoMediator = 141,
    ReplaceGrainPrintMediator = 142,
    MainCityBuildEventMediator = 143,
    SettingMediator = 144,
    NpcDialogMediator = 145,
    FightingChangeMediator = 146,
    MarqueeMediator = 147,
    DialogPopUpMediator = 148,
    PopUpMediator = 149,
    CloudMediator = 150,
    GuideMediator = 151,
    ProgressMediator = 152,
    ResUpdateMediator = 153,
    TransitionMediator = 154,
    DebugMediator = 155,
    ConnectMediator = 156,
    TipMediator = 157,
    FrontgroundMediator = 158,
    MaskMediator = 159,
    SysPopUpMediator = 160,
    AssistantGuideMediator = 161,
    SystemOpenMediator = 162,
    NoticeMediator = 163,
    SupplyTipMediator = 164,
    FullScreenEffectMediator = 165,
}

/// <summary>
/// 与服务端协议一致
/// </summary>
public enum Protocol
{
    #region 公用
    /// <summary>
    /// Every Protocol member carries an explicit value, so declaration order has no effect; only
    /// the number has to match. The shared data objects start at 199001, while most per-feature
    /// data objects below sit in the 399xxx range.
    /// </summary>
    UserMessageVo = 199001,                  //玩家数据物体传输协议
    ServerMessageVo = 199002,              //服务器数据物体传输协议
    #endregion

    #region 资源
    RoleMessageVo = 399004,
    GeneralMessageVo = 399005,
    TeamMessageVo = 399006,
    GemMessageVo = 399010,
    EquipMessageVo = 399017,
    #endregion

    #region 账号
    /// <summary>
    /// Here a request takes the odd number and its reply the next even one. For example,
    /// RegisterSend 100001 is answered by RegisterReceive 100002, and LoginSend 100003 by
    /// LoginReceive 100004.
    /// </summary>
    RegisterSend = 100001,                      //注册请求
    RegisterReceive = 100002,                   //注册回复
    NoticeMessageVo = 199004,
    LoginSend = 100003,                       //登录请求
    LoginReceive = 100004,                    //登录响应
    /// <summary>
    /// AppInfoSend 100005 pairs with AppInfoRespReceive 100006. The related AppInfoMessageVo uses
    /// 199003 from the shared data-object range rather than the 1000xx run.
    /// </summary>
    AppInfoSend = 100005,                     //获取app基础信息
    AppInfoRespReceive = 100006,
    AppInfoMessageVo = 199003,
    ServerReq=100007,//登录选服
    ServerResp=100008,
    #endregion

    #region 心跳
    /// <summary>
    /// The heartbeat follows the same odd/even pairing at 200001/200002. The gateway push at 299001
    /// has no request partner in this enum.
    /// </summary>
    HearBeatSend = 200001,                      //心跳
    HearBeatReceive = 200002,                   //心跳回复
    GateNotfiyReceive = 299001,                 // 网关推送
    #endregion

    #region 角色管理
    PlayerEnterSend = 301001,                //角色进入世界请求
    PlayerEnterReceive = 301002,             //角色返回结果

    PlayerCreateSend = 301021,                //创建角色请求
    PlayerCreateReceive = 301022,             //创建角色返回结果

    /// <summary>
    /// These are declared after the create pair but numbered 301029/301030, above PlayerCampSend
    /// 301017 listed below them. Because every value is explicit, this ordering is cosmetic.
    /// </summary>
    GetRecommendCampSend = 301029,
    GetRecommendCampReceive = 301030,
    PlayerCampSend = 301017,//玩家请求加入阵营
    PlayerCampReceive = 301018,//返回结果

    #endregion

    //建筑基础
    BuildingMessageVo = 399007,                 // 建筑信息
    /// <summary>
    /// The 3030xx codes pair each request with the next number, from 303003/303004 through
    /// 303013/303014. After the lone notify at 303015 the pairs shift to 303016/303017 and
    /// 303018/303019, so the odd/even rule cannot be assumed here. PushBuildReceive 308032 and
    /// BuildEventInfo 399079 come from other ranges.
    /// </summary>
    BuildingConstructionSend = 303003,          // 请求建造建筑
    BuildingConstructionReceive = 303004,       // 建造建筑响应
    BuildingUpgradeSend = 303005,               // 建筑升级请求
    BuildingUpgradeReceive = 303006,            // 建筑升级响应
    BuildingConstructSpeedUpSend = 303007,      // 建造建筑加速
    BuildingConstructSpeedUpReceive = 303008,   // 加速建筑建造响应
    CancelConstructionSend = 303009,            // 请求取消建筑建造
    CancelConstructionReceive = 303010,         // 响应取消建筑建造
    HarvestProductsSend = 303011,               // 请求分产
    HarvestProductsReceive = 303012,            // 请求分产响应
    CancelBuildEventSend = 303013,              // 请求取消建造 
    CancelBuildEventReceive = 303014,           // 请求取消建设响应
    BuildingConstractFinishNotifyReceive = 303015,  // 建筑建造完成通知
    ExtBuildSend = 303016,                      // 请求扩建建筑
    ExtBuildReceive = 303017,                   // 扩建建筑响应
    PushBuildReceive = 308032,                  // 推送建筑信息
    RefreshBuildEventReq = 303018,              // 请求刷新建造时间
    RefreshBuildEventResp = 303019,             // 请求刷新建造返回
    PushBuildEventInfo = 303020,                // 推送建造事件

    BuildEventInfo = 399079,
    /// Get请求->只是用来获取信息的协议 3102开头
    /// User接受->推送用户信息
    /// Req+Resp一对->客户端请求服务端返回的协议 307开头
    /// Push->服务端推送 3091开头
    /// Notify->服务端通知客户端反馈协议 307开头
    #region 发展军备流程
    GetTechnologyListSend = 319001,           // 获取科技列表
    GetTechnologyListReceive = 319002,        // 获取科技列表响应

    /// <summary>
    /// The technology pairs are 319001/319002, 319003/319004 and 319005/319006, each request
    /// followed by its reply.
    /// </summary>
    UpgradeTechnologySend = 319003,           // 升级科技
    UpgradeTechnologyReceive = 319004,        // 升级科技响应
    ResetTechnologySend = 319005,             // 重置科技 重置后可重新研究科技
    ResetTechnologyReceive = 319006,          // 重置科技响应
    #endregion
    #region 定陶(西域)
    /// <summary>
    /// Gem and strategy upgrades use separate request ranges, 3040xx and 3050xx, while the strategy
    /// data object uses 399011.
    /// </summary>
    UpgradeGemSend = 304003,                            //升级宝石请求
    UpgradeGemReceive = 304004,                         //升级宝石结果
    StrategicsMessageVo = 399011,                       //谋略数据
    StrategicsUpgradeSend = 305003,                     //升级谋略等级请求
    StrategicsUpgradeReceive = 305004,                  //升级谋略等级结果
    #endregion

    #region 冀州
    /// <summary>
    /// This region encloses the general and recruitment subregions; its own end marker comes only
    /// after the recruit block.
    /// </summary>
    GlobalPropertyMessageVo = 399051,
    PushGlobalPropertyReceive = 308031,
    #region 将领
    GeneralUpgradeSend = 302001,                        //将领升级请求
    GeneralUpgradeReceive = 302002,                     //将领升级结果
    GeneralGrantSend = 302003,                          //武将升阶请求
    GeneralGrantReceive = 302004,                       //武将升阶响应
    GeneralGrantRelieveSend = 302005,                   //武将解除升阶请求
    GeneralGrantRelieveReceive = 302006,                //武将解除升阶响应
    GeneralGemInSend = 302007,                          //宝石镶嵌请求
    GeneralGemInReceive = 302008,                       //宝石镶嵌响应
    GeneralGemOutSend = 302009,                         //宝石拆除请求
    GeneralGemOutReceive = 302010,                      //宝石拆除结果
    GeneralEquipInSend = 302011,                        //装备穿戴请求
    GeneralEquipInReceive = 302012,                     //装备穿戴结果
    GeneralEquipsAllInSend = 302013,                    //一键装备请求
    GeneralEquipsAllInReceive = 302014,                 //一键装备结果
    GeneralEquipOutSend = 302015,                       //装备脱下请求
    GeneralEquipOutReceive = 302016,                    //装备脱下结果
    GeneralTeamChangeSend = 302017,                     //将领换位请求
    GeneralTeamChangeReceive = 302018,                  //将领换位结果
    GeneralAddLoyalsSend = 302031,                      //将领提升亲密度请求
    GeneralAddLoyalsReceive = 302032,                   //将领提升亲密度结果
    PushGeneralDataReceive = 308010,                    //将领数据推送
    GeneralRobInfoMessageVo = 399052,                   //武将掠夺信息
    GeneralRobbedNotifyReceive = 308030,          //推送武将被抢
    /// <summary>
    /// Unlike most data objects this one is numbered in the 308xxx range, at 308025, right beside
    /// the supplement push at 308026.
    /// </summary>
    GeneralsSupplyMessageVo=308025,                     //武将粮草补足
    PushSupplementDataReceive = 308026,                 //粮草补足数据推送
    /// <summary>
    /// The gold-supplement pair 302037/302038 continues the general codes after the handbook task
    /// pairs at 302033 to 302036.
    /// </summary>
    GeneralGoldSupplementSend = 302037,                 //元宝补足
    GeneralGoldSupplementReceive = 302038,
    #endregion
    #region 武将志
    GetHandBookTasksSend = 302033,                      //武将志任务获取请求
    GetHandBookTasksReceive = 302034,                   //武将志任务获取结果
    ReceiveHandBookTaskRewardSend = 302035,             //领取武将志任务奖励请求
    ReceiveHandBookTaskRewardReceive = 302036,          //领取武将志任务奖励结果
    #endregion

    #region 将领招募
    /// <summary>
    /// The recruit item, pool and renowned-recruit data objects use 399048, 399024 and 399058. The
    /// request/reply pairs run from 302019 to 302030.
    /// </summary>
    RecruitItemInfoMessageVo = 399048,           //招募道具信息
    RecruitGeneralInfoMessageVo = 399024,        //招募奖池基本信息
    RecruitRenownInfoMessageVo = 399058,         //名将招募基本信息
    GetGeneralRecruitInfosSend = 302019,         //招募物品信息获取
    GetGeneralRecruitInfosReceive = 302020,      //招募物品信息获取结果
    GeneralRecruitSend = 302021,                 //普通招募请求
    GeneralRecruitReceive = 302022,              //普通招募结果
    GeneralCoinRecruitSend = 302023,             //铜钱招募请求
    GeneralCoinRecruitReceive = 302024,          //铜钱招募结果
    GeneralGiftRecruitSend = 302025,             //挚友招募请求
    GeneralGiftRecruitReceive = 302026,          //挚友招募结果
    GeneralRelieveColumnSend = 302027,           //屏蔽将领请求
    GeneralRelieveColumnReceive = 302028,        //屏蔽将领结果
    GeneralSeniorRecruitSend = 302029,           //高级招募（名将招募）
    GeneralSeniorRecruitReceive = 302030,        //高级招募结果
    #endregion
    #endregion

    #region 装备基础
    /// <summary>
    /// The forge, level-up and star-up pairs are 306001/306002, 306003/306004 and 306005/306006.
    /// </summary>
    EquipsForgeSend=306001,                                 //锻造装备请求
    EquipForgeReceive = 306002,                             //锻造装备反饋
    
    EquipLevelUpSendVo=306003,                              //升级装备请求
    EquipLevelUpReceive = 306004,                           //升级装备反饋

    EquipsStarUpSend = 306005,                              //升星装备请求
    EquipStarUpReceive = 306006,                            //升星装备反饋

    #endregion
    #region 并州

    GuardMessageVo = 399030,                                //守卫信息

    /// <summary>
    /// The guard pairs run from 307055. RecallNotifyReceive at 307061 is a push taking an odd
    /// number inside the same run, so the budget pair starts at 307063 and 307062 is not used in
    /// this enum.
    /// </summary>
    GetGuardTreamSend=307055,                                //获取守卫队伍请求
    GetGuardTreamReceive = 307056,                           //获取守卫队伍请求反馈

    AddGuardGeneralSend = 307057,                                //守卫城池请求
    AddGuardGeneralReceive = 307058,                             //守卫城池反馈

    RecallGuardGeneralSend=307059,                              //召回守卫将领请求
    RecallGuardGeneralReceive = 307060,                         //召回守卫将领反馈

    RecallNotifyReceive =307061,                                //召回将领推送

    BudgetGuardAwardSend = 307063,                              //预估守卫奖励请求
    BudgetGuardAwardReceive = 307064,                           //预估守卫奖励反馈

    #endregion

    #region 邮件
    EmailMessageVo=399027,                              //邮件

    /// <summary>
    /// The email pairs run 310001 to 310008, while the mail push uses 308005 and the email data
    /// object uses 399027.
    /// </summary>
    EmailsGetSend=310001,                               //获取邮件请求
    EmailsGetReceive = 310002,                          //获取邮件请求反馈

    DelEmailsSend=310003,                               //删除邮件请求
    DelEmailsReceive =310004,                           //删除邮件请求反馈

    ReceiveEmailsSend=310005,                           //领取指定邮件内容请求
    ReceiveEmailsReceive = 310006,                      //领取指定邮件内容请求反馈

    EmailChangeStatSend=310007,                         //更新邮件状态请求
    EmailChangeStatReceive = 310008,                    //更新邮件状态请求反馈

    PushMailDataReceive = 308005,                       //推送邮件
    #endregion

    #region 聊天系统
    /// <summary>
    /// All chat codes sit in the 6000xx run. This includes the data object at 600005 and the push
    /// at 600006, which fall between the send pair and the user-info pair.
    /// </summary>
    ChatMessageVo = 600005,

    GetChatsSend = 600001,
    GetChatsReceive = 600002,

    SendChatSend = 600003,
    SendChatReceive = 600004,

    PushChatDataReceive = 600006,

    ChatUserInfoSend = 600007,
    ChatUserInfoReceive = 600008,
    #endregion

    #region 详细信息
    RoleDetailMessageVo = 399049,
    GeneralDetailMessageVo = 399050,

    GetRoleDetailSend = 301027,
    GetRoleDetailReceive = 301028,

    GetGeneralDetailSend = 301031,
    GetGeneralDetailReceive = 301032,

    GetEquipDetailSend = 301033,
    GetEquipDetailReceive = 301034,
    #endregion
    #region 黑名单相关
    BlacklistMessageVo=399038,

    /// <summary>
    /// The blacklist pairs are 314001/314002, 314003/314004 and 314005/314006.
    /// </summary>
    BlackListsGetSend=314001,
    BlackListsGetReceive = 314002,

    BlackListAddSend=314003,
    BlackListAddReceive = 314004,

    BlackListDelSend=314005,
    BlackListDelReceive = 314006,
    #endregion

    #region 用户数据子消息
    ResourceMessageVo = 399047,
    ItemMessageVo = 399018,

    PushResourceReceive = 308011,
    
    ShowItemMessageVo = 399033,

    PushShowItemsReceive = 308014,
    #endregion

    #region 外酒馆
    BuyWineReqSend=327001,                                    //外酒馆购买请求
    BuyWineRespReceive = 327002,                               //外酒馆
    #endregion

    #region 战斗系统
    /// <summary>
    /// Battle sync mostly uses 399xxx numbers even for server pushes such as
    /// PushFightRoleListReceive 399008. The dispatch, helper and tactics requests use 3010xx pairs
    /// from 301009 to 301016.
    /// </summary>
    SceneSyncNotifyReceive = 399001,
    FightRoleMessageVo = 399044,                                //战斗中角色信息
    PushFightRoleListReceive = 399008,                          //战斗中角色信息---客户端战场同步
    PushFightRoleReceive = 399043,                              //战斗中角色信息---推送单个角色变更信息
    FightMonsterRefreshReceive = 399009,                        //怪物刷新（战役怪物刷新）
    FightMonsterTacticsReceive = 399055,                        //怪物施放战法
    FightRoleLeaveReceive = 399053,                             //战斗中角色离开
    FightRoleAngerReceive = 399054,                             //战斗中角色怒气改变
    FightGeneralsCommanderReceive = 399056,                     //武将总管（武将损耗比例，小区域评分）
    FightInfoWatchReceive = 399057,                             //战斗数据监听
    SkillAttackMessageVo=399002,                                //战斗中技能排顺序
    SkillHurtMessageVo=399003,                                  //战斗中技能伤害

    SpriteMessageVo=399000,                                     //建筑？物体数据
    PlayerEnterSceneReqSendVo=301005,                           //玩家场景请求
    PlayerEnterSceneRespMessageVo = 301006,                     //玩家场景返回
    PlayerLeaveSceneReqSendVo=301007,                           //玩家离开场景请求
    PlayerLeaveSceneRespMessageVo = 301008,                     //玩家离开场景返回

    PlayerAutoDispatchSend = 301009,                            //玩家自动派遣控制请求
    PlayerAutoDispatchReceive = 301010,                         //玩家自动派遣控制返回
    PlayerDispatchReqSend = 301011,                             //玩家派遣请求（客户端直接攻打）
    PlayerDispatchRespReceive = 301012,                         //玩家派遣回应
    PlayerDispatchTipReceive = 308017,                          //玩家派遣提示推送(玩家派遣开始到tip消息推送间隔2-3秒)
    FightOverNotify = 308016,                                   //战斗结束，由服务器推送
    PlayerFightHelperSend = 301013,                             //玩家助战请求
    PlayerFightHelperReceive = 301014,                          //玩家助战回应
    PlayerTacticsReqSendVo=301015,                              //玩家战法排兵请求
    PlayerTacticsRespReceive = 301016,                          //玩家战法排兵回应

    AtkCityInfoReceive = 399014,                              //攻城信息(里面含有个人城池攻伐之职和派遣类型)
    ReciveAtkCityRankAwardSend = 307023,                        //领取城池战荣耀奖励
    ReciveAtkCityRankAwardReceive = 307024,                     //领取城池战荣耀奖励回应
    PlayerFightItemReqSend=301025,                              //战斗中物品请求()
    PlayerFightItemRespReceive = 301026,                        //战斗中物品回应()

    UseItemNotify=308050,//战斗中使用物品通知

    #endregion

    #region 攻城战
    /// <summary>
    /// Siege codes mix ranges: request pairs in 3070xx such as GetCityInfoSend 307035/307036,
    /// pushes in 308xxx such as CityDataPushMsgReceive 308003, and data objects in 399xxx such as
    /// TownMessageVo 399020.
    /// </summary>
    TownMessageVo = 399020,                                 //据点信息
    CityInfoMessageVo = 399016,                             //城内信息
    GetCityInfoSend = 307035,                               //获取城内信息
    GetCityInfoReceive = 307036,                            //获取城内信息
    GetAllianceCampsSend = 307005,                    //获取攻城阵营列表
    GetAllianceCampsReceive = 307006,                 //获取攻城阵营列表
    GetCityInfosSend = 307037,                        //获取城内信息列表
    GetCityInfosReceive = 307038,                     //获取城内信息列表，根据据点ID

    AtkCityVoteInfoMessageVoMessageVo = 399021,             //攻城任务投票 
    AtkCityTaskVoteSend = 307011,                     //攻城任务投票请求
    AtkCityTaskVoteReceive = 307012,                  //攻城任务投票结果
    CityDataPushMsgReceive = 308003,                //推送城内信息
                                                    
    IsCanVoteSend = 307009,                           //是否可以投票请求
                                                    
    RoleDataPushMsgReceive = 308001,                //推送玩家个人信息

    PlayerDataReqSend = 301003,                     //获取玩家信息
    PlayerDataRespReceive = 301004,                 //获取玩家信息反馈

    PlayerLightningReqSend=301023,                  //闪电攻击城池请求
    PlayerLightningRespReceive = 301024,            //闪电攻击城池返回

    ExecGASend = 307041,                            //执行政事请求
    ExecGAReceive =307042,          //执行政事响应

    GAExeFinishPushMsgReceive = 308006,                      //推送政事结束信息

    GoveAffProgressInfoMessageVo = 399026,                  //政事进度信息


    GetAtkCityTaskVotesInfoRespReceive = 307008,


    CityInterruptNotifyReceive = 308038,             //推送排兵中断


    /// <summary>
    /// The gather pairs continue from the affairs pair 307041/307042 as 307043/307044,
    /// 307045/307046 and 307047/307048.
    /// </summary>
    GetGAGatherEventSend = 307043,                  //获取玩家政事采集请求
    GetGAGatherEventReceive = 307044,               //获取玩家政事采集响应

    GetGAGatherApplyInfoSend = 307045,              //获取政事采集请求申请列表
    GetGAGatherApplyInfoReceive = 307046,           //获取政事采集请求申请列表

    ApprovalGAGatherApplySend = 307047,             //审批政事采集请求申请
    ApprovalGAGatherApplyReceive = 307048,          //审批政事采集请求申请

    GAGatherDataPushMsgReceive = 308004,                   //推送政事采集信息到客户端

    GAGatherApplyInfoMessageVoMessageVo = 399025,           //推送政事采集申请

    #endregion

    #region 封地

    NDItemMessageVo = 399023,                        //封地信息

    /// <summary>
    /// The fief pairs run 307025 to 307032. The cancel pair 307053/307054 and the refresh pair
    /// 307065/307066 are declared among them but numbered well above.
    /// </summary>
    GetNDItemsSend = 307025,                         //封地请求
    GetNDItemsReceive = 307026,                      //封地响应

    NDConstractSend = 307027,                        //封地建造请求
    NDConstractReceive = 307028,                     //封地建造响应

    CancelNDConstractSend = 307053,   //取消封地建造请求
    CancelNDConstractReceive = 307054,//取消封地建造响应

    ReciveNDAwardSend = 307029,                      //领取封地奖励请求
    ReciveNDAwardReceive = 307030,                   //领取封地奖励响应

    TackManorSend = 307031,                      //收取封邑请求
    TackManorReceive = 307032,                   //收取封邑响应

    NDItemChangedNotifyReceive = 308020,              //封地基础数据信息推送
    RefreshInroReqSend = 307065,                        //刷新封地状态请求
    RefreshInroRespReceive = 307066,                    //刷新封地状态返回
    #endregion

    #region 攻城奖励
    AtkCityAwardInfoMessageVo = 399041,//攻城奖励

    AtkCityAwardInfoNotifyReceive=307013,//推送攻城悬赏信息

    GetAtkCityAwardContentReqSend=307017,//获取攻城悬赏信息请求
    GetAtkCityAwardContentRespReceive=307018,//获取攻城悬赏信息返回

    ReceiveAtkCityAwardReqSend=307019,//领取悬赏请求
    ReceiveAtkCityAwardRespReceive=307020,//领取悬赏反馈
    #endregion

    #region 军功系统
    MeritMessageVo = 399013,                        //军功信息
    MilitaryMessageVo = 399029,                     //军令数据

    /// <summary>
    /// The order and merit pairs share the 3090xx run: give-up 309011/309012, receive
    /// 309013/309014, info 309015/309016 and reward 309003/309004. The nested credit claim uses
    /// 309021/309022.
    /// </summary>
    MilitarysGiveUpSend = 309011,                   //放弃军令请求
    MilitarysGiveUpReceive = 309012,                //放弃军令结果
    MilitarysReceiveSend = 309013,                  //领取军令请求
    MilitarysReceiveReceive = 309014,               //领取军令结果

    PushMilitarysDataReceive = 308008,        //推送军令数据
    CoinAddMessageVo = 399031,
    MeritInfoSend = 309015,                         //军功获得详情请求
    MeritInfoReceive = 309016,                      //军功获得详情结果

    MeritRewardSend = 309003,                       //领取军功奖励请求
    MeritRewardReceive = 309004,                    //领取军功奖励响应
    PushMeritDataReceive = 308013,            //推送军功数据
    #region 领取积分奖励
    ClaimCreditReqSend = 309021,//领取积分奖励请求
    ClaimCreditRespReceive = 309022,//领取积分奖励返回
    #endregion
    #endregion

    #region 城池交易
    TradeQueueMessageVo = 399028,                   //贸易任务列表

    PushCityTradeReceive = 308037,            //推送城市交易状态

    /// <summary>
    /// Trade start and trade reward also draw from 3090xx, as 309019/309020 and 309005/309006,
    /// between numbers used by the merit block.
    /// </summary>
    StartTradeReqSend = 309019,                     //开始贸易任务请求
    StartTradeRespReceive = 309020,                 //开始贸易任务返回

    ReceiveTradeReqSend = 309005,                   //领取贸易奖励请求
    ReceiveTradeRespReceive = 309006,               //领取贸易奖励反馈

    PushTradeQueueReceive = 308007,           //推送贸易任务状态
    #endregion

    #region 活动系统
    ActivityInfoMessageVo = 399034,                 //活动信息
    ActivityTaskMessageVo = 399035,                 //活动任务信息
    RewardConfigMessageVo = 399036,                 //应用宝返回信息
    ReceiveAwardSend = 311005,                      //领取活动奖励
    ReceiveAwardReceive = 311006,                   //领取活动奖励响应

    /// <summary>
    /// The start and stop notifies are 311100 and 311101. The limited-instance notify below takes
    /// the next number, 311102.
    /// </summary>
    ActivityStartNotifyReceive = 311100,            //活动开启通知
    ActivityStopNotifyReceive = 311101,             //活动关闭通知

    PushActivityTaskDataReceive = 308015,     //推送活动任务数据

    GetActivityTasksReqSend = 311007,                //获取活动任务状态请求
    GetActivityTasksRespReceive = 311008,            //获取活动任务状态响应

    #region 限时副本活动

    InsActivityInfoMessageVo = 399059,             //限时副本活动信息

    Act_insideMessageVo = 399066,//活动副本信息

    InsActivityStartNotifyReceive = 311102,       //限时副本活动开启通知
    #endregion
    #endregion

    #region 元宝商城
    /// <summary>
    /// These names are used as they stand. Here the request takes the even number and the reply the
    /// following odd one (322000/322001, 322002/322003, 322004/322005), the reverse of the account
    /// codes.
    /// </summary>
    SgmlXFReqSend = 322000,                         //消费
    SgmlXFRespReceive = 322001,                     //消费

    SgmlQFReqSend = 322002,                         //请求钱粮
    SgmlQFRespReceive = 322003,                     //请求钱粮

    SgmlBuyQJReqSend = 322004,                      //购买七政
    SgmlBuyQJRespReceive = 322005,                  //购买七政
    #endregion

    #region  钱粮交易系统（提示）

    /// <summary>
    /// This pair keeps the even-request, odd-reply pattern at 324000/324001, as does the redeem
    /// pair at 323000/323001.
    /// </summary>
    TYJYBuyReqSend = 324000,                        //提示钱粮范围边界参数
    TYJYBuyRespReceive = 324001,                    //提示钱粮范围边界参数

    PushActivityConfigReceive = 308035,             //推送提示钱粮参数更新

    #endregion
    #region cdk兑换
    cdkReqSend = 323000,
    cdkRespReceive = 323001,
    #endregion

    #region 祭祀
    SacrificMessageVo = 399037,                       //祭祀信息

    /// <summary>
    /// The sacrifice pairs are 313001/313002 and 313003/313004.
    /// </summary>
    GetSacrificesSend = 313001,                       //获取祭祀信息请求
    GetSacrificesReceive = 313002,                    //获取祭祀信息响应

    StartSacrificeSend = 313003,                      //开始祭祀请求
    StartSacrificeReceive = 313004,                   //开始祭祀响应
    #endregion

    #region  活力系统
    /// <summary>
    /// The vitality pairs are 312001 to 312004, and the progress notify takes 312005 in the same
    /// run.
    /// </summary>
    GetVitalityInfoSend = 312001,                   //获取玩家活力信息请求
    GetVitalityInfoReceive = 312002,                //获取玩家活力信息响应

    ReceiveVitalityAwardSend = 312003,              //领取玩家活力奖励请求
    ReceiveVitalityAwardReceive = 312004,           //领取玩家活力奖励响应

    VitalTaskChangedNotifyReceive = 312005,         //活力相关任务进度发生变化通知
    #endregion
    #region 军团菜园（副本系统）

    DupInfoMessageVo = 399039,                      //副本信息
    /// <summary>
    /// The dungeon pairs run 316001 to 316014. DupSceneEnterFinishUPNotifySend at 308019 carries a
    /// Send suffix although it sits among 308xxx pushes, so the range alone does not tell
    /// direction. The purchase pair uses 325004/325005, next to the gift-bag codes 325000 to
    /// 325003.
    /// </summary>
    GetDupInfosReqSend=316001,                      //获取副本信息请求
    GetDupInfosRespReceive=316002,                  //获取副本信息响应

    GetDupTeamReqSend = 316003,                     //获取副本小队阵型编排结果请求
    GetDupTeamRespReceive = 316004,                 //获取副本小队阵型编排结果响应

    SetDupTeamReqSend = 316005,                     //副本小队阵型编排请求
    SetDupTeamRespReceive = 316006,                 //副本小队阵型编排响应

    FastSetDupTeamReqSend = 316007,                 //副本小队阵型快速编排请求
    FastSetDupTeamRespReceive = 316008,             //副本小队阵型快速编排响应

    ChangedTeamIndexReqSend = 316009,               //副本小队阵型位置转换请求
    ChangedTeamIndexRespReceive = 316010,           //副本小队阵型位置转换响应

    GetDupMainTaskInfoReqSend = 316011,             //获取副本FB任务信息请求
    GetDupMainTaskInfoRespReceive = 316012,         //获取副本FB任务信息响应

    ReceiveDupMainTaskRewardReqSend = 316013,       //领取副本FB任务奖励请求
    ReceiveDupMainTaskRewardRespReceive = 316014,   //领取副本FB任务奖励响应

    DuplicateNextLevelNotifyReceive = 308018,       //副本下一关推送（FB）
    DupSceneEnterFinishUPNotifySend = 308019,       //新副本场景进入完成上报（客户端）
    DuplicateFightOverNotifyReceive = 308024,       //副本战斗判定通知(FB)

    DuplicateTeamNotifyReceive = 308028,            //副本攻击对象手动换位推送通知

    DupDataPushReceive = 308027,                    //副本数据信息推送

    DupSceneLevelStartTimeNotifyReceive = 308029,   //本地进度条通知开始


    PurchaseDupReqSend = 325004,                    //购买副本打击次数请求
    PurchaseDupRespReceive = 325005,                //购买副本打击次数返回

    #endregion
    #region 排行榜
    /// <summary>
    /// The rank pairs are 318001/318002 and 318003/318004, and RankMessageVo uses 399061.
    /// </summary>
    GetRankMetaReqSend=318001,                      //获取详细排行榜排名信息请求
    GetRankMetaRespReceive=318002,                  //获取详细排行榜排名信息响应

    GetRankReqSend=318003,                          //获取排行榜信息请求
    GetRankRespReceive=318004,                      //获取排行榜信息响应
    RankMessageVo=399061,                           //排行榜信息
    #endregion

    #region 雪原讨伐
    ExpedInfoMessageVo = 399062,                    //讨伐信息
    ExpedPlayerMessageVo = 399042,                  //讨伐玩家信息
    /// <summary>
    /// The expedition pairs run 315001 to 315008. Its notifies sit at 308022, 308023, 308033 and
    /// 308034.
    /// </summary>
    GetCanAtkPlayersReqSend = 315001,               //获取讨伐可攻击玩家请求
    GetCanAtkPlayersRespReceive = 315002,           //获取讨伐可攻击玩家响应
    ChallengeReqSend = 315003,                      //挑战玩家请求
    ChallengeRespReceive = 315004,                  //挑战玩家响应
    AgainstReqSend = 315005,                        //对抗玩家请求
    AgainstRespReceive = 315006,                    //对抗玩家响应
    RetreatReqSend= 315007,                         // 撤退玩家请求
    RetreatRespReceive = 315008,                    // 撤退玩家响应
    BeChallengeNotifyReceive = 308022,              //被挑战通知
    ExpedFightFinishNotifyReceive = 308023,         //讨伐战斗结束通知
    ExpedInfoPushReceive = 308033,                  //讨伐信息推送--进度条，可攻击玩家
    ExpedFightStartNofityReceive = 308034,          //讨伐战斗开始通知
    #endregion

    #region 宝箱
    OpenTreasureChestsReqSend = 317001,             //开启宝箱请求
    OpenTreasureChestsRespReceive = 317002,         //开启宝箱响应
    #endregion

    #region 改名卡
    ReNameReqSend = 301037,                         //使用改名卡请求
    ReNameRespReceive = 301038,                     //使用改名卡响应
    #endregion

    #region 新手引导
    GuideOptSend = 320001,                          //提交玩家的进度
    GuideOptReceive = 320002,
    #endregion

    #region 充值
    RechargeInfoMessageVo = 399065,                 //充值信息

    /// <summary>
    /// The payment push takes the round number 321000, and the order pair follows at 321001/321002.
    /// </summary>
    PayNotifyReceive = 321000,                      //充值通知
    GetOrderReqSend = 321001,                       //充值请求
    GetOrderRespReceive = 321002,                   //充值请求响应
    #endregion

    #region 充值礼包
    GetGiftBagInfoReqSend = 325000,                 //获取充值礼包数据请求
    GetGiftBagInfoRespReceive = 325001,             //获取充值礼包数据请求

    ReceiveVipGiftReqSend = 325002,                 //领取奖励请求
    ReceiveVipGiftRespReceive = 325003,             //领取奖励响应
    #endregion

    #region 军旗
    /// <summary>
    /// Both flag entries end in Receive but are numbered 399067 and 399068, like data objects. The
    /// two use pairs are 326001/326002 and 326003/326004.
    /// </summary>
    MilitiaryFlagReceive = 399067,                  //军旗
    ExpFlagReceive = 399068,                        //经验旗
    PushPropFlagsReceive = 308036,                  //经验旗和军旗推送

    UseExpFlagReqSend = 326001,                     //使用经验旗子
    UseExpFlagRespReceive = 326002,
    UseMilitaryFlagReqSend = 326003,                 //使用军旗
    UseMilitaryFlagRespReceive = 326004,

    #endregion
    #region 问卷
    /// <summary>
    /// The questionnaire pairs are 328001 to 328006: questions, submission, then contact details.
    /// </summary>
    GetQuestionsReqSend = 328001,                 //获取问卷调查的问题
    GetQuestionsRespReceive = 328002,

    SubmitQuestionReqSend = 328003,                 //提交问卷
    SubmitQuestionRespReceive = 328004,

    SubmitContactReqSend = 328005,                  //提交联系信息
    SubmitContactRespReceive = 328006,
    #endregion

    #region 国战
    /// <summary>
    /// Country-war pushes run 308039 to 308045, with 308040 taken by the battle-flag push below.
    /// The cheer pair 301035/301036 and the conquer reward pair 307067/307068 use Req/Resp names
    /// without Send/Receive.
    /// </summary>
    DupWarInfoMessageVo = 399069,                    //国战副本信息（只推送需要的服）
    PushDupWarReceive = 308039,                   //推送副本战事

    DecisiveFightDataReceiveNotify = 308041,          //推送决战进度信息

    DecisiveFightOverReceiveNotify = 308042,          //推送决战结果

    OpenDecisiveFightReceiveNotify = 308043,           //开启决战

    CheerReq = 301035,                               //助威请求
    CheerResp = 301036,


    OpenCountryWarNotify = 308044,//开启国战通知

    conquerMessageVo = 308045,//征伐信息推送

    ReceiveConquerRewardReq = 307067,//请求领取征伐奖励
    ReceiveConquerRewardResp = 307068,//请求领取征伐奖励反馈

    #endregion

    #region 声望商城
    StoreBuyInfo = 399071,                            //商品信息
    /// <summary>
    /// The exchange and refresh pairs 327003 to 327006 continue after the tavern pair 327001/327002
    /// declared earlier.
    /// </summary>
    ExchangeReq = 327003,                             //兑换物品请求
    ExchangeResp = 327004,
    StoreInfo = 399072,                               //兑换商品信息
    RefreshStoreReq = 327005,                         //主动刷新请求
    RefreshStoreResp = 327006,
    #endregion

    #region 战旗
    BattleFlagMessageVoMessageVo = 399070,             //战旗信息
    ArmyFlagPushReceive = 308040,                    //推送战旗信息

    /// <summary>
    /// The battle-flag pairs are 329001/329002 and 329003/329004, with the push at 308040.
    /// </summary>
    UpgradeArmyFlagReqSend = 329001,                  //升级/解锁战旗请求
    UpgradeArmyFlagRespReceive = 329002,             //升级/解锁战旗响应

    ChangeArmyFlagReqSend = 329003,                    //更换战旗请求
    ChangeArmyFlagRespReceive = 329004,               //更换战旗响应
    #endregion

    #region 成就
    /// <summary>
    /// The achievement reward pair is 331001/331002. The task and biography pushes use 308047 and
    /// 308053.
    /// </summary>
    ReciveAchiveRewardReq = 331001,                    //领取成就奖励请求
    ReceiveAchiveRewardRsp = 331002,                   //领取成就奖励响应

    AchiveTaskPush = 308047,                    //任务完成推送

    FetterReachNotify = 308053,             //将领传记达成通知
    #endregion

    #region 年卡
    MonthCardMessageVo=399073,                          //年卡信息
    MonthCardPushReceive = 308046,                      //年卡推送

    /// <summary>
    /// The month-card pair is 330001/330002, with the push at 308046 and the data object at 399073.
    /// </summary>
    MonthCardRewardReqSend = 330001,                    //领取年卡奖励请求
    MonthCardRewardRespReceive = 330002,                      //领取年卡奖励响应
    #endregion

    #region 封地税收
    FiefSalaryReceive=399074,                           //推送封地税收

    /// <summary>
    /// The salary pair 307069/307070 continues the 3070xx run after the conquer reward pair
    /// 307067/307068.
    /// </summary>
    ReceiveSalaryRewardReqSend=307069,                  //领取封地税收请求
    ReceiveSalaryRewardRespReceive = 307070,            //领取封地税收反馈
    #endregion

    #region 攻城悬赏
    AideInfoMessageVo = 399075,//攻城悬赏
    /// <summary>
    /// The bounty pairs are 332001 to 332004. The add notify is 308048 and the privilege notify is
    /// 308049.
    /// </summary>
    UpdateAideConfigReqSend = 332001,//刷新关卡和奖励请求
    UpdateAideConfigRespReceive = 332002,//刷新关卡和奖励响应
    ReceiveAideAtkCityAwardReqSend = 332003,//领取悬赏奖励请求
    ReceiveAideAtkCityAwardRespReceive = 332004,//领取悬赏奖励反馈
    AideAtkCityAwardAddNotifyReceive = 308048,//攻城悬赏增加通知

    PrivilegeUpdateNotifyReceive = 308049,         //特权更新通知
    #endregion

    #region 天工印
    GrainPrintingMessageVo = 399076,             //天工印信息
    WheelDiscMessageVo = 399077,              //军机数据

    /// <summary>
    /// The print and slot pairs run 333001 to 333008, with the data push at 308051.
    /// </summary>
    UpGradeGrainPrintSend = 333001,          //升级天工印请求
    UpGradeGrainPrintRespReceive = 333002,//升级天工印响应

    SetGrainPrintSend = 333003,     //设置天工印请求
    SetGrainPrintRespReceive = 333004,  //设置天工印响应

    UnInstallGrainPrintSend = 333005,      //卸载天工印请求
    UnInstallGrainPrintRespReceive = 333006, //卸载天工印响应

    UnLockSlotReq = 333007,//解锁槽位请求
    UnLockSlotRespReceive = 333008,//解锁槽位响应

    PushWheelDisc = 308051,//推送军机数据
    #endregion

    #region 连续登录
    MonthLoginMessageVo=399078,
    PushMonthLoginReceive =308052,
    /// <summary>
    /// The login pairs 311009 to 311012 continue the activity run after GetActivityTasks
    /// 311007/311008, with the push at 308052.
    /// </summary>
    MonthLoginReqSend=311009,
    MonthLoginRespReceive=311010,
    ReceiveAccSignAwardReqSend= 311011,
    ReceiveAccSignAwardRespReceive =311012,
    #endregion

}

/// <summary>
/// The members take implicit values 0, 1 and 2, so a StateOfWar left at its default reads as Atk,
/// not None.
/// </summary>
public enum StateOfWar
{
    Atk,//攻城
    Def,//守城
    None,//不在战中(攻守)
}

public enum TradeState
{
    NoTradeState = 0,//空闲状态
    CanTradeState = 1,//可领取状态
    IsTradeState = 2,//正在交易状态
    GrayState = 3,//灰土
    /// <summary>
    /// NotTouch is declared as NoTradeState, so both names are 0 and cannot be told apart at run
    /// time. Which of the two names Enum.ToString returns for 0 is not defined.
    /// </summary>
    NotTouch = NoTradeState,//空闲(不显示贸易按钮)
}

/// <summary>
/// Zero means NoGet, so a SalaryType field never assigned reads as not claimable.
/// </summary>
public enum SalaryType //封地俸禄领取状态
{
    NoGet = 0,//不可领取
    Get = 1,//可领取
    HasGet = 2,//已经领取
}

/// <summary>活动领取奖励状态</summary>
public enum RewardsGetType
{
    /// <summary>
    /// Can is 0, so an unassigned RewardsGetType reads as claimable, whereas SalaryType's 0 means
    /// not claimable. The two scales cannot be converted into each other by integer.
    /// </summary>
    Can = 0,//可以领取
    Got = 1,//已经领取
    Not = 2,//未完成
}

/// <summary>
/// A parameterless void callback. Instances can be combined with +=, and invoking one that is null
/// throws a NullReferenceException.
/// </summary>
public delegate void VoidDelegate();

/// <summary>
/// Starts at 1, so default(WheelDiscType) is 0 and matches no member; the four members are 1 to 4.
/// </summary>
public enum WheelDiscType
{
    //神兵
    DivineTroops = 1,
    //宝甲
    BaoJia = 2,
    //神马
    DivineHorse = 3,
    //珍饰
    TreasureOrnament = 4
}

/// <summary>
/// The three start IDs are 1000 apart; for example, WarLine2StartID minus WarLine1StartID is 1000.
/// No member here refers to WarLevelType.
/// </summary>
public enum WarLevelStartID
{
    WarLine1StartID = 701101,
    WarLine2StartID = 702101,
    WarLine3StartID = 703101,
}

public enum WarLevelType
{
    /// <summary>
    /// None is 0, so the default value is None, and WarLine1 to WarLine3 are 1 to 3.
    /// </summary>
    None = 0,
    WarLine1 = 1,
    WarLine2 = 2,
    WarLine3 = 3,
}
public enum RankTagType
{
    /// <summary>
    /// None is implicitly 0 and MyRankType is set to 1, so the first two members do not collide.
    /// </summary>
    None,
    //个人排名
    MyRankType = 1,
    //战功排名
    MyMilitalyType = 2,
    //将领战功排行
    GeneralMilitalyType = 3, 
    //统一奏报类型
    UnifyStateType = 4, 
    //国战五日排行
    CountryWarType = 5,
    //国战每天积分排行
    CountryWarDayPointType = 6,
    //国战积分总排行
    CountryWarTotalPointType = 7, 
    CountryWarReportType = 8,

    //成就排行榜
    LevelRankType = 36,

    //战斗力排行
    BattleEffectRankType = 37,
    //战斗力提升排行
    BattleEffectUpRankType=38,
    //杀敌排行
    KillEnemyRankType =39,

    //排行界面各页签 (同上 1~4)
    Level = MyRankType,
    /// <summary>
    /// The tab aliases reuse the first four values; for example, Min equals MyMilitalyType, 2. An
    /// alias and its target are one value, so a switch cannot have a case for both.
    /// </summary>
    Min = MyMilitalyType,
    General = GeneralMilitalyType,
    Army = UnifyStateType,
    //国战排行 (5 攻城战排行, 6 本周荣誉度排行, 7 活动荣誉度排行, 8 近期战报)
    CityWarOneDayRankType = CountryWarType,
    CityWarOneCityRankType = CountryWarDayPointType,
    CityWarTwoCityRankType = CountryWarTotalPointType,
    ReporterRankType = CountryWarReportType,
    //不在排行界面刷新的排行
    RoleHero = 9,
    /// <summary>
    /// Values 9 to 16 continue here although 36 to 39 were declared earlier. Every member after
    /// None is explicit or an alias, so declaration order does not affect any value.
    /// </summary>
    RoleLevelNum = 10,
    RoleMilitary = 11,
    RoleMinNum = 12,
    MyArenaRankType = 13,
    MyWorldArenaRankType = 14,
    Pass2RankType = 15,
    Pass3RankType = 16,
}
public enum ShowItemViewType
{
    /// <summary>
    /// 正常
    /// </summary>
    NORMAL = 0,
    /// <summary>
    /// NORMAL is 0 and so is the default; the three positions are 1 to 3.
    /// </summary>
    LEFT = 1,
    MIDDLE = 2,
    RIGHT = 3,
}
public enum SkillStateType
{
    /// <summary>
    /// Implicit numbering gives Ready 0, Sing 1, Dash 2, Attack 3, Channel 4 and End 5.
    /// </summary>
    Ready,//准备
    Sing,//前摇
    Dash,//冲锋
    Attack,//攻击
    Channel,//后摇
    End,//结束
    /// <summary>
    /// An alias of Ready, so an idle skill and a ready one hold the same value 0.
    /// </summary>
    idle = Ready,//空闲(未施放)
}
/// <summary>
/// Flags marks the members as bits that can be OR-ed; for example, Waiting | Casting is 3, and
/// Enum.ToString prints it as Waiting, Casting. No member is 0, so a cleared mask prints as 0, and
/// HasFlag with any member returns false for it.
/// </summary>
[Flags]
public enum SkillLockFlagType
{
    /// <summary>
    /// 等待状态/联系连击的间隔态(可以什么也不干)
    /// </summary>
    Waiting = 0x1,//1
    /// <summary>
    /// 施法状态(可以移动和继续释放其他技能)
    /// </summary>
    Casting = 0x2,//2
    /// <summary>
    /// 跳死亡,只有死亡这个状态是主动移除协程的
    /// </summary>
    Dead = 0x4,//4

}
public enum ShopType
{
    /// <summary>
    /// The only member is 1, so the default value 0 names no shop.
    /// </summary>
    prestige_shop = 1,      //声望商城
}

public enum ShopRequireType
{
    /// <summary>
    /// level is 1 and vip is 2; 0 names no requirement.
    /// </summary>
    level = 1,
    vip = 2,
}
public enum VipGetRewardState
{
    HasGetRewardState = 0,//已领取奖励
    CanGetRewardState = 1,//可领取奖励
    NoAchieveState    = 2,//未达成奖励领取条件
    /// <summary>
    /// An alias of HasGetRewardState, both 0, so an unassigned value reads as already claimed,
    /// unlike RewardsGetType where 0 means claimable.
    /// </summary>
    HadGetRewardState = HasGetRewardState,//已领取奖励
}
public enum RealState
{
    peaceState = 0,
    attackState = 1,
    defineState = 2,
    nationAttackState = 3,
    nationDefineState = 4,
    rebelState = 5,
    buildingState = 6,
    rebelOtherState = 7,
    otherAttackState = 8,
    otherNationAttackState = 9,
    bothBattle = 10,
    strike = 11,
    /// <summary>
    /// world and enmeyState both alias peaceState, so three names share 0, and only 1 to 11 are
    /// further distinct values.
    /// </summary>
    world = peaceState,         //和平(无战事)
    enmeyState = peaceState,    //和平(无战事)
}

public enum QuestionnaireState
{
    None,//问卷初始化状态
    Start,//问卷开始
    SubmitState,//问卷提交状态
    GetRewardState,  //问卷获得奖励状态
    /// <summary>
    /// UnStart aliases None, the default 0; Start, SubmitState and GetRewardState are 1 to 3.
    /// </summary>
    UnStart = None,  //问卷未开始(同初始化状态)
}
public enum WorldMapState
{
    NormalState,//自然状态
    BiefState,//开启屯田
    /// <summary>
    /// townState aliases NormalState, so both are 0 and BiefState is 1.
    /// </summary>
    townState = NormalState,//可点击城池(自然状态)
}

public enum SacrificeItemType
{
    /// <summary>
    /// FoodType takes 2 implicitly after SliverType's explicit 1, and 0 names no member.
    /// </summary>
    SliverType = 1,//银两
    FoodType,//粮草
}

public enum SysOpenType
{
    /// <summary>
    /// The unlock IDs run 30001 to 30026 without gaps, then battle_sys jumps to 30050. Every value
    /// is explicit, so a new entry needs a number not yet used.
    /// </summary>
    exp_flag=30001,//活动界面
    build_build=30002,//发展界面
    fief=30003,//封地
    vitality=30004,//活力
    military_flag=30005,//军旗
    general_pos5=30006,//将领
    gem=30007,//宝石
    intance_exp=30008,//经验副本
    equip=30009,//装备
    attack_army=30010,//攻城
    strike_armyCity=30011,//贼寇
    genaral_loyal =30012,//亲密度
    ingot_recruit=30013,//元宝招募
    general_loot =30014,  //虏获将领
    strategies=30015,//谋略
    genaral_wuLian=30016,//无双
    expedition=30017,//远征
    fief_product2=30018,//2级收取
    fief_product3=30019,//3级收取
    build_build3=30020,//3级队列
    red_seal=30021,//洗脸章
    guard=30022,//领守城
    orange_bind=30023,//橙卡绑定
    red_bind=30024,//红卡绑定
    levy_silver=30025,//征收钱币
    levy_food=30026,//征收粮草
    battle_sys = 30050,
}
namespace LANDETOR.Net
{
    /// <summary>
    /// A parameterless callback; it carries no error detail, so a handler cannot tell failures
    /// apart through it.
    /// </summary>
    public delegate void ErrorDelegate();
    /// <summary>
    /// Takes one bool, isWait, so any method attached to it must have the shape void (bool).
    /// </summary>
    public delegate void WaitDelegate(bool isWait);
}
