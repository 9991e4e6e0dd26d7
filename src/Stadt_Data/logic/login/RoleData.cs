/*
 * Holds the current role and server for the session and turns the server's role updates into
 * change notifications. SetCurRole and SetCurServer store values without notifying anyone.
 * UpdateCurRole swaps in the new role and, when the role id is unchanged, compares it with the
 * previous one. It then raises the resource, world-level and level-up delegates, and finally
 * updateRoleDelegate. A level-up can also open the upgrade panel, announce a newly unlocked
 * general rarity and report to the channel SDK. ConnectChatServer sets a flag that
 * ChatServerConnectSuccess requires, together with a current role, before it fetches chats. Reset
 * clears all of this state, subscribed delegates included.
 */
using System;
using LANDETOR.Net;

/// <summary>
/// 当前角色 (主公) 数据, 当前服务器; 进入游戏相关的请求
/// </summary>
public class RoleData : BaseData
{
    /// <summary>
    /// 角色数据变化
    /// </summary>
    public System.Action updateRoleDelegate;
    /// <summary>
    /// 角色升级
    /// </summary>
    public System.Action updateRoleLevelDelegate;
    /// <summary>
    /// 角色资源变化 (参数为资源的物品id)
    /// </summary>
    public Action<int> updateRoleResourceDelegate;
    /// <summary>
    /// 世界等级变化
    /// </summary>
    public System.Action OnWorldLevelChange;

    /// <summary>
    /// 创角时间 (秒)
    /// </summary>
    public long CreateRoleTime { get; set; }

    /// <summary>
    /// Null until SetCurRole or UpdateCurRole runs; GetCurRoleID and GetCurRoleLevel then return 0
    /// instead of failing.
    /// </summary>
    private RoleMessageVo curRole;
    /// <summary>
    /// Only SetCurServer sets this; GetRoleSdkDate and ConnectChatServer read it, the latter for
    /// chatAddress.
    /// </summary>
    private ServerMessageVo curServer;
    //升级前的等级
    private int proRoleLevel;
    //已请求连接聊天服务器
    private bool isChatServerConnect;

    /// <summary>
    /// Looked up through DataManager on every access rather than kept in a static field here.
    /// </summary>
    public static RoleData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<RoleData>();
        }
    }

    /// <summary>
    /// The delegates are cleared as well, so handlers subscribed before a reset are no longer
    /// called and must subscribe again.
    /// </summary>
    public override void Reset()
    {
        curRole = null;
        curServer = null;
        proRoleLevel = 0;
        isChatServerConnect = false;
        CreateRoleTime = 0;

        updateRoleDelegate = null;
        updateRoleLevelDelegate = null;
        updateRoleResourceDelegate = null;
        OnWorldLevelChange = null;
    }

    //================== 角色 ==================

    public RoleMessageVo GetCurRole()
    {
        return curRole;
    }

    public long GetCurRoleID()
    {
        return curRole != null ? curRole.roleid : 0;
    }

    public int GetCurRoleLevel()
    {
        return curRole != null ? curRole.level : 0;
    }

    /// <summary>
    /// 升级前的等级 (升级界面用)
    /// </summary>
    public int GetProRoleLevel()
    {
        return proRoleLevel;
    }

    /// <summary>
    /// 创建角色后设置 (不通知, 进入游戏时 UpdateCurRole)
    /// </summary>
    public void SetCurRole(RoleMessageVo roleMessageVo)
    {
        curRole = roleMessageVo;
        // A null role leaves proRoleLevel at its previous value.
        if (curRole != null)
        {
            proRoleLevel = curRole.level;
        }
    }

    /// <summary>
    /// 服务器发来的角色数据: 替换当前角色, 通知资源、世界等级、升级和角色变化
    /// </summary>
    public void UpdateCurRole(RoleMessageVo roleMessageVo)
    {
        if (roleMessageVo == null)
        {
            return;
        }
        // The previous role is kept only for the comparisons below; after this point curRole is
        // the new object.
        RoleMessageVo oldRole = curRole;
        curRole = roleMessageVo;
        // UpdateInfo runs on the new role before any delegate is raised, so every listener runs
        // after it.
        curRole.UpdateInfo();

        // A first role or a switch to another role id has nothing to compare against, so no
        // resource, world-level or level-up event fires. For example, old null and new level 12
        // gives proRoleLevel 12, and only updateRoleDelegate is called.
        if (oldRole == null || oldRole.roleid != curRole.roleid)
        {
            proRoleLevel = curRole.level;
        }
        else
        {
            // Each resource is compared on its own, with one delegate call per changed resource.
            // For example, coin 100 to 150 with the others unchanged gives a single call with
            // ITEM_COIN.
            CheckResource(oldRole.coin, curRole.coin, Const.ITEM_COIN);
            CheckResource(oldRole.gold, curRole.gold, Const.ITEM_GOLD);
            CheckResource(oldRole.food, curRole.food, Const.ITEM_FOOD);
            CheckResource(oldRole.marble, curRole.marble, Const.ITEM_MARBLE);
            CheckResource(oldRole.ironOre, curRole.ironOre, Const.ITEM_IRON);

            // Fires on any difference, whether the world level rose or fell.
            if (oldRole.worldLevel != curRole.worldLevel && OnWorldLevelChange != null)
            {
                OnWorldLevelChange();
            }

            // Only a rise counts; an equal or lower level leaves proRoleLevel alone. For example,
            // 9 to 11 sets proRoleLevel to 9 and calls RoleLevelUp(9, 11) once, not once per
            // level.
            if (curRole.level > oldRole.level)
            {
                proRoleLevel = oldRole.level;
                RoleLevelUp(oldRole.level, curRole.level);
            }
        }

        // Called after every non-null update, including the first role and a role switch, and
        // after the more specific events above.
        if (updateRoleDelegate != null)
        {
            updateRoleDelegate();
        }
    }

    private void CheckResource(int oldValue, int newValue, int itemId)
    {
        if (oldValue != newValue && updateRoleResourceDelegate != null)
        {
            updateRoleResourceDelegate(itemId);
        }
    }

    /// <summary>
    /// Listeners are notified first. The upgrade panel follows, then the rarity unlock, then the
    /// SDK report.
    /// </summary>
    private void RoleLevelUp(int oldLevel, int newLevel)
    {
        if (updateRoleLevelDelegate != null)
        {
            updateRoleLevelDelegate();
        }

        //新手引导中不弹升级界面
        if (GuideMgr.Ins.IsGuideComplete())
        {
            // While the guide is incomplete, the panel is skipped, but the other steps still run.
            MediatorManager.Ins.GetBaseMediator<RoleUpgradeMediator>().Open();
        }

        //开放了新品质的武将招募
        ERare unlockRare = ERare.none;
        CurConfigManager cfg = Singleton<CurConfigManager>.Ins;
        // The checks go from green to red and each match overwrites the last, so only the highest
        // rarity crossed is announced. For example, with green at 10 and blue at 20, going from 9
        // to 21 announces only blue.
        if (IsReach(oldLevel, newLevel, cfg.GreenGeneralOpenLevel)) unlockRare = ERare.lv;
        if (IsReach(oldLevel, newLevel, cfg.BlueGeneralOpenLevel)) unlockRare = ERare.lan;
        if (IsReach(oldLevel, newLevel, cfg.PurpleGeneralOpenLevel)) unlockRare = ERare.zi;
        if (IsReach(oldLevel, newLevel, cfg.OrangeGeneralOpenLevel)) unlockRare = ERare.cheng;
        if (IsReach(oldLevel, newLevel, cfg.RedGeneralOpenLevel)) unlockRare = ERare.hong;
        // When no open level was crossed, MainMediator is not called.
        if (unlockRare != ERare.none)
        {
            MediatorManager.Ins.GetBaseMediator<MainMediator>().GeneralOpen(unlockRare);
        }

        // Sent only when VestMgr reports an Android build with a channel SDK.
        if (Singleton<VestMgr>.Ins.IsRenrovoAndroidMother())
        {
            SdkMgr.Ins.LevelUp(GetRoleSdkDate(SdkMgr.ESdkSendType.LevelUp));
        }
    }

    private static bool IsReach(int oldLevel, int newLevel, int openLevel)
    {
        // An open level of 0 or less never matches. Because oldLevel must be below it, each
        // threshold is crossed once. For example, open 20 with 19 to 20 is true, but 20 to 21 is
        // false.
        return openLevel > 0 && oldLevel < openLevel && newLevel >= openLevel;
    }

    /// <summary>
    /// 给渠道 SDK 的角色信息: 角色id$角色名$等级$服务器id$服务器名$VIP等级$元宝$创角时间
    /// </summary>
    public string GetRoleSdkDate(SdkMgr.ESdkSendType type)
    {
        RoleMessageVo role = curRole;
        ServerMessageVo server = curServer;
        // Always eight fields in this order; a missing role or server gives "0" or an empty
        // string, so the positions do not shift.
        string[] arr =
        {
            role != null ? role.roleid.ToString() : "0",
            role != null ? role.rolename : string.Empty,
            role != null ? role.level.ToString() : "0",
            server != null ? server.serverId.ToString() : "0",
            server != null ? server.serverName : string.Empty,
            role != null ? role.vipLevel.ToString() : "0",
            role != null ? role.gold.ToString() : "0",
            CreateRoleTime.ToString(),
        };
        // Joined with SdkMgr.GAP, the same separator VestMgr.Recharge uses.
        return string.Join(SdkMgr.GAP, arr);
    }

    //================== 服务器 ==================

    public ServerMessageVo GetCurServer()
    {
        return curServer;
    }

    public void SetCurServer(ServerMessageVo serverMessageVo)
    {
        // No notification and no chat reconnect; ConnectChatServer reads the new address only the
        // next time it is called.
        curServer = serverMessageVo;
    }

    //================== 请求 ==================

    /// <summary>
    /// 进入游戏 (301001)
    /// </summary>
    public void SendPlayerEnter(long userId, long roleId, int serverId, int serverIndex, int serverAreaId)
    {
        PlayerEnterSendVo vo = new PlayerEnterSendVo();
        vo.userId = userId;
        vo.roleId = roleId;
        vo.serverId = serverId;
        vo.serverIndex = serverIndex;
        vo.serverAreaId = serverAreaId;
        vo.channel = Game.Ins.GetChannelInt();
        vo.subChannel = Game.Ins.sub.ToString();
        // Without app info, resVersion keeps the value object's default.
        if (StartData.Ins.appInfoMessageVo != null)
        {
            vo.resVersion = StartData.Ins.appInfoMessageVo.resVersion;
        }
        // mac, imsi, imei and ua are always sent as empty strings.
        vo.mac = string.Empty;
        vo.imsi = string.Empty;
        vo.imei = string.Empty;
        vo.platform = SysUtil.platform;
        vo.ua = string.Empty;
        // The language goes out as the enum's integer value.
        vo.language = (int)Game.Ins.curLanguageType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 请求角色的全部数据 (301003)
    /// </summary>
    public void SendPlayerDataReq()
    {
        NetManager.Ins.SendSocket(new PlayerDataReqSendVo());
    }

    /// <summary>
    /// 推荐阵营 (301029)
    /// </summary>
    public void SendGetRecommendCamp()
    {
        NetManager.Ins.SendSocket(new GetRecommendCampSendVo());
    }

    /// <summary>
    /// 选择阵营 1魏 2蜀 3吴 (301017)
    /// </summary>
    public void SendPlayerCamp(int camp)
    {
        PlayerCampSendVo vo = new PlayerCampSendVo();
        // The camp value is passed through as given.
        vo.camp = camp;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 其他玩家详情 (301027)
    /// </summary>
    public void SendGetRoleDetail(long roleId, int serverId)
    {
        GetRoleDetailSendVo vo = new GetRoleDetailSendVo();
        vo.roleid = roleId;
        vo.serverid = serverId;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 其他玩家的武将详情 (301031)
    /// </summary>
    public void SendGetGeneralDetail(long roleId, int generalType)
    {
        GetGeneralDetailSendVo vo = new GetGeneralDetailSendVo();
        vo.roleid = roleId;
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 其他玩家的装备详情 (301033)
    /// </summary>
    public void SendGetEquipDetail(long roleId, long equipId)
    {
        GetEquipDetailSendVo vo = new GetEquipDetailSendVo();
        vo.roleid = roleId;
        vo.equipid = equipId;
        NetManager.Ins.SendSocket(vo);
    }

    //================== 聊天服务器 ==================

    /// <summary>
    /// 连接当前服务器的聊天服务器 (ServerMessageVo.chatAddress)
    /// </summary>
    public void ConnectChatServer()
    {
        // In sim mode the flag stays false, so ChatServerConnectSuccess does nothing as well.
        if (Game.Ins.isSim)
        {
            return;
        }
        // Without an address, an error is logged and the flag is left unset.
        if (curServer == null || string.IsNullOrEmpty(curServer.chatAddress))
        {
            LogUtil.LogError_sys("RoleData ConnectChatServer 没有聊天服务器地址", false);
            return;
        }
        // Set even if the connection later fails; only Reset sets it back to false.
        isChatServerConnect = true;
        SocketManager.Ins.ConnectChat(curServer.chatAddress);
    }

    /// <summary>
    /// 聊天服务器连上 (MySocketChat) 或角色进入游戏 (MediatorManager.RoleEntry): 取最近的聊天
    /// 没有连接聊天服务器时不做事
    /// </summary>
    public void ChatServerConnectSuccess()
    {
        // Does nothing until ConnectChatServer has set the flag and a role exists, whichever of
        // its two callers arrives.
        if (!isChatServerConnect || curRole == null)
        {
            return;
        }
        ChatData.Ins.SendGetChats();
    }
}
