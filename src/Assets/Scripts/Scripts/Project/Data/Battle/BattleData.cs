/*
 * Keeps the client-side battle state, sent by the server, for each scene. It tracks every fight
 * role by role id, the local player's own fight role, and the per-scene city attack info. Incoming
 * role lists are merged entry by entry through UpdateFightRole, and the add, update and delete
 * delegates are raised as each one is applied. Lookups such as GetCurSceneFightRole and
 * GetPlayerBattleCamp read whichever scene BattleMgr currently reports. The Send methods build
 * request objects and pass them to NetManager. SendPlayerFightItemReq also records the item id,
 * which the item view later reads when OnBattleUseItem fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleData : BaseData
{
    /// <summary>
    /// Outer key is the scene id and inner key is the role id. An inner table is created the first
    /// time a scene receives a role and is dropped only by ClearFightRole or Reset.
    /// </summary>
    private Dictionary<int, Dictionary<long, FightRoleMessageVo>> dicSceneId_dicRoleId_FightRole = new Dictionary<int, Dictionary<long, FightRoleMessageVo>>();
    //保存场景当前的玩家战斗单位FightRoleMessageVo
    private Dictionary<int, FightRoleMessageVo> dicSceneId_playerFightRole = new Dictionary<int, FightRoleMessageVo>();
    /// <summary>
    /// Raised once per UpdateFightRoleList call, after every role in the batch has been applied.
    /// </summary>
    public Action<int> updateFightRoleListDelegate;
    /// <summary>
    /// The add, update and delete delegates receive the scene id and the entry held in the table.
    /// On update, that entry can be an older instance merged through UpdateData rather than the
    /// incoming object.
    /// </summary>
    public Action<int, FightRoleMessageVo> addFightRoleDelegate;
    public Action<int, FightRoleMessageVo> updateFightRoleDelegate;
    public Action<int, FightRoleMessageVo> deleteFightRoleDelegate;
    //保存城池攻防战的场景攻防信息
    private Dictionary<int, AtkCityInfoMessageVo> dicSceneId_atkCityInfo = new Dictionary<int, AtkCityInfoMessageVo>();
    public Action<AtkCityInfoMessageVo> updateAtkCityInfoDelegate;

    //使用物品
    public Action OnBattleUseItem;
    /// <summary>
    /// Public flag that no code in this class reads or writes.
    /// </summary>
    public bool IsLightingState = false;

    /// <summary>
    /// Set by SendPlayerFightItemReq before the request goes out. BattleItemView reads it when
    /// OnBattleUseItem is invoked to decide which slot's cooldown to reset.
    /// </summary>
    public int curUseItemId = 0;

    public BattleData()
    {

    }

    public static BattleData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<BattleData>();
        }
    }

    /// <summary>
    /// Drops every subscriber as well as the cached data. Views must subscribe again after a reset.
    /// </summary>
    public override void Reset()
    {
        updateFightRoleListDelegate = null;
        addFightRoleDelegate = null;
        updateFightRoleDelegate = null;
        deleteFightRoleDelegate = null;
        dicSceneId_dicRoleId_FightRole.Clear();
        dicSceneId_playerFightRole.Clear();

        updateAtkCityInfoDelegate = null;
        dicSceneId_atkCityInfo.Clear();

        OnBattleUseItem = null;
    }
    #region UpdateFightRoleList
    /// <summary>
    /// 更新战斗单位列表
    /// </summary>
    /// <param name="sceneId">场景ID</param>
    /// <param name="fightRoleMessageVoList"></param>
    public void UpdateFightRoleList(int sceneId, List<FightRoleMessageVo> fightRoleMessageVoList)
    {
        // Each entry goes through UpdateFightRole with the default callback of true, so per-role
        // delegates fire for every entry before the list delegate runs.
        foreach (var fightRoleMessageVo in fightRoleMessageVoList)
        {
            UpdateFightRole(sceneId, fightRoleMessageVo);
        }
        if (updateFightRoleListDelegate != null)
        {
            updateFightRoleListDelegate(sceneId);
        }
    }
    #endregion

    #region UpdateFightRole
    /// <summary>
    /// 更新战斗单位
    /// </summary>
    public void UpdateFightRole(int sceneId, FightRoleMessageVo fightRoleMessageVo, bool callback = true)
    {
        // The player entry is refreshed before the branch on operate, so it is refreshed even when
        // the message removes the role. Only ClearFightRole or Reset drops it.
        UpdatePlayerFightRole(sceneId, fightRoleMessageVo);
        if (!dicSceneId_dicRoleId_FightRole.ContainsKey(sceneId))
        {
            dicSceneId_dicRoleId_FightRole.Add(sceneId, new Dictionary<long, FightRoleMessageVo>());
        }
        Dictionary<long, FightRoleMessageVo> dicRoleId_FightRole = dicSceneId_dicRoleId_FightRole[sceneId];
        long roleId = fightRoleMessageVo.roleid;
        // An operate value of 1 is handled as removal. Any other value adds the role, or merges it
        // into an existing entry.
        if (fightRoleMessageVo.operate == 1)
        {

            LogUtil.Log_sl("delete : " + roleId + " ,location = " + fightRoleMessageVo.location);
            if (dicRoleId_FightRole.ContainsKey(roleId))
            {
                // The delete delegate runs before Remove, so listeners can still find the role in
                // the table during the callback.
                if (callback && deleteFightRoleDelegate != null)
                {
                    FightRoleMessageVo  deleteFightRole= dicRoleId_FightRole[roleId];
                    deleteFightRoleDelegate(sceneId, deleteFightRole);   
                }
                dicRoleId_FightRole.Remove(roleId);
               
            }
            else
            {
                // Removing a role id that is not present only logs an error. The table is left
                // unchanged.
                LogUtil.LogError_sys("Delete FightRole Error : roleId = " + roleId);

            }
        }
        else
        {
            if (dicRoleId_FightRole.ContainsKey(roleId))
            {
                LogUtil.Log_sl("update : " + roleId + " ,location = " + fightRoleMessageVo.location);
                // A key mapped to null is replaced by the incoming object instead of being merged.
                if (dicRoleId_FightRole[roleId] != null)
                {
                    dicRoleId_FightRole[roleId].UpdateData(fightRoleMessageVo);
                }
                else
                {
                    dicRoleId_FightRole[roleId] = fightRoleMessageVo;
                }
                if (callback && updateFightRoleDelegate != null)
                {
                    FightRoleMessageVo  updateFightRole= dicRoleId_FightRole[roleId];
                    updateFightRoleDelegate(sceneId, updateFightRole);
                }
            }
            else
            {
                LogUtil.Log_sl("add : " + roleId + " ,location = " + fightRoleMessageVo.location);
                dicRoleId_FightRole.Add(roleId, fightRoleMessageVo);
                if (callback && addFightRoleDelegate != null)
                {
                    FightRoleMessageVo  addFightRole= dicRoleId_FightRole[roleId];
                    addFightRoleDelegate(sceneId, addFightRole);
                }
            }
        }
    }

    /// <summary>
    /// Only acts when the role id matches the current role from RoleData. Messages for other roles
    /// are ignored here.
    /// </summary>
    public void UpdatePlayerFightRole(int sceneId, FightRoleMessageVo fightRoleMessageVo)
    {
        long roleId = fightRoleMessageVo.roleid;
        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().roleid == roleId)
        {
            if (dicSceneId_playerFightRole.ContainsKey(sceneId))
            {
                if (dicSceneId_playerFightRole[sceneId] != null)
                {
                    dicSceneId_playerFightRole[sceneId].UpdateData(fightRoleMessageVo);
                }
                else
                {
                    dicSceneId_playerFightRole[sceneId] = fightRoleMessageVo;
                }
            }
            else
            {
                // On a first add, this table and the scene's role table both store the same
                // incoming object.
                dicSceneId_playerFightRole.Add(sceneId, fightRoleMessageVo);
            }
            // GetPlayerFightRole looks up BattleMgr's current scene, which may differ from the
            // sceneId just updated. IsAutoDispatch is copied from whatever entry the current scene
            // holds.
            if (GetPlayerFightRole() != null)
            {
                BattleMgr.Ins.IsAutoDispatch = GetPlayerFightRole().auto;
            }
        }
    }

    public void ClearFightRole(int sceneId)
    {
        if (dicSceneId_dicRoleId_FightRole.ContainsKey(sceneId))
        {
            dicSceneId_dicRoleId_FightRole.Remove(sceneId);
        }
        if (dicSceneId_playerFightRole.ContainsKey(sceneId))
        {
            dicSceneId_playerFightRole.Remove(sceneId);
        }
    }

    /// <summary>
    /// Returns null when no scene is current (scene id 0) or when the current scene has no player
    /// entry.
    /// </summary>
    private FightRoleMessageVo GetPlayerFightRole()
    {
        if (BattleMgr.Ins.curSceneId != 0)
        {
            if (dicSceneId_playerFightRole.ContainsKey(BattleMgr.Ins.curSceneId))
            {
                return dicSceneId_playerFightRole[BattleMgr.Ins.curSceneId];
            }
        }
        return null;   
    }

    /// <summary>
    /// 获取攻守阵营
    /// </summary>
    /// <returns></returns>
    public EGroupCamp GetPlayerBattleCamp()
    {
        EGroupCamp groupCamp = EGroupCamp.none;
        if (BattleMgr.Ins.curSceneId != 0)
        {
            if (BattleMgr.Ins.curSceneType == ESceneType.town)
            {
                TownVo townVo = WorldData.Ins.GetTownVo(BattleMgr.Ins.curSceneId);
                if (townVo != null && townVo.messageVo != null && RoleData.Ins.GetCurRole() != null)
                {
                    if (townVo.messageVo.status == 4)
                    {
                        return EGroupCamp.attack;
                    }
                    if (townVo.messageVo.camp == RoleData.Ins.GetCurRole().camp)
                    {
                        return EGroupCamp.def;
                    }
                    return EGroupCamp.attack;
                }
                else
                {
                    return EGroupCamp.none;
                }
            }
            if (BattleMgr.Ins.curSceneType == ESceneType.instance || BattleMgr.Ins.curSceneType == ESceneType.arena || BattleMgr.Ins.curSceneType == ESceneType.expedition || BattleMgr.Ins.curSceneType == ESceneType.threeKindomsWar)
            {
                FightRoleMessageVo fightRoleMessageVo = GetPlayerFightRole();
                if (fightRoleMessageVo != null)
                {
                    return fightRoleMessageVo.eGroupCamp;
                }
                else
                {
                    return EGroupCamp.none;
                }
            }
        }
        return groupCamp;
    }

    public FightRoleMessageVo GetCurSceneFightRole(long roleId)
    {
        if (dicSceneId_dicRoleId_FightRole.ContainsKey(BattleMgr.Ins.curSceneId))
        {
            Dictionary<long, FightRoleMessageVo> dicRoleId_FightRole = dicSceneId_dicRoleId_FightRole[BattleMgr.Ins.curSceneId];
            if (dicRoleId_FightRole.ContainsKey(roleId))
            {
                return dicRoleId_FightRole[roleId];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a new list on each call, so callers may change it without touching the stored table.
    /// The list is empty when the current scene has no roles.
    /// </summary>
    public List<FightRoleMessageVo> GetCurSceneFightRoleList()
    {
        List<FightRoleMessageVo> fightRoleMessageVoList = new List<FightRoleMessageVo>();
        if (dicSceneId_dicRoleId_FightRole.ContainsKey(BattleMgr.Ins.curSceneId))
        {
            Dictionary<long, FightRoleMessageVo> dicRoleId_FightRole = dicSceneId_dicRoleId_FightRole[BattleMgr.Ins.curSceneId];
            if (dicRoleId_FightRole != null && dicRoleId_FightRole.Values.Count > 0)
            {
                fightRoleMessageVoList.AddRange(dicRoleId_FightRole.Values);
            }
        }
        return fightRoleMessageVoList;
    }

    #endregion

    #region UpdateAtkCityInfo
    /// <summary>
    /// A null message is ignored. Otherwise the message is merged into the scene's existing entry,
    /// or stored as the entry, and the delegate receives the stored instance.
    /// </summary>
    public void UpdateAtkCityInfo(AtkCityInfoMessageVo atkCityInfoMessageVo)
    {
        if (atkCityInfoMessageVo == null)
        {
            return;
        }
        int sceneId = atkCityInfoMessageVo.sceneId;
        if (dicSceneId_atkCityInfo.ContainsKey(sceneId))
        {
            if (dicSceneId_atkCityInfo[sceneId] != null)
            {
                dicSceneId_atkCityInfo[sceneId].UpdateData(atkCityInfoMessageVo);
            }
            else
            {
                dicSceneId_atkCityInfo[sceneId] = atkCityInfoMessageVo;
            }
        }
        else
        {
            dicSceneId_atkCityInfo.Add(sceneId, atkCityInfoMessageVo);
        }
        if (updateAtkCityInfoDelegate != null)
        {
            updateAtkCityInfoDelegate(dicSceneId_atkCityInfo[sceneId]);   
        }
    }

    public AtkCityInfoMessageVo GetAtkCityInfo(int sceneId)
    {
        if (dicSceneId_atkCityInfo.ContainsKey(sceneId))
        {
            return dicSceneId_atkCityInfo[sceneId];
        }
        return null;
    }

    public void ClearAtkCityInfo(int sceneId)
    {
        if (dicSceneId_atkCityInfo.ContainsKey(sceneId))
        {
            dicSceneId_atkCityInfo.Remove(sceneId);
        }
    }
    #endregion

    #region Send
    /// <summary>
    /// 进入战斗
    /// </summary>
    public void SendPlayerEnterScene(int sceneId, int type = 1)
    {
        PlayerEnterSceneReqSendVo messageVo = new PlayerEnterSceneReqSendVo();
        messageVo.sceneId = sceneId;
        messageVo.type = type;

        NetManager.Ins.SendSocket(messageVo);
    }

    /// <summary>
    /// 退出战斗
    /// </summary>
    public void SendPlayerLeaveSceneReq( int type)
    {
        PlayerLeaveSceneReqSendVo messageVo = new PlayerLeaveSceneReqSendVo();
        messageVo.type = type;
        // The scene id sent is BattleMgr's current scene when positive, otherwise 0.
        messageVo.sceneId = BattleMgr.Ins.curSceneId > 0 ? BattleMgr.Ins.curSceneId : 0;
        NetManager.Ins.SendSocket(messageVo);
    }

    //自动战斗
    public void SendPlayerAutoDispatch(int type)
    {
        PlayerAutoDispatchSendVo messageVo = new PlayerAutoDispatchSendVo();
        messageVo.type = type;
        NetManager.Ins.SendSocket(messageVo);
    }

    public void SendPlayerDispatchReq(int generalType)
    {
        // A generalType of 0 sends nothing.
        if (generalType != 0)
        {
            PlayerDispatchReqSendVo messageVo = new PlayerDispatchReqSendVo();
            messageVo.generalType = generalType;
            NetManager.Ins.SendSocket(messageVo);
        }
        else
        {
            
        }
    }

    public void SendPlayerFightHelper()
    {
        PlayerFightHelperSendVo messageVo = new PlayerFightHelperSendVo();
        NetManager.Ins.SendSocket(messageVo);
    }


    /// <summary>
    ///战场操作
    /// </summary>
    /// <param name="type">1,破釜沉舟 2.必要关头 3.攻城略地 4.未雨绸缪 5.抵死突围 0.待机</param>
    public void SendPlayerTacticsReq(int type)
    {
        PlayerTacticsReqSendVo messageVo = new PlayerTacticsReqSendVo();
        messageVo.type = type;
        NetManager.Ins.SendSocket(messageVo);
    }

    public void SendReciveAtkCityRankAward(int sceneId)
    {
        ReciveAtkCityRankAwardSendVo messageVo = new ReciveAtkCityRankAwardSendVo();
        messageVo.sceneId = sceneId;
        NetManager.Ins.SendSocket(messageVo);
    }

    public void SendPlayerFightItemReq(int itemId, int location = 0)
    {
        PlayerFightItemReqSendVo messageVo = new PlayerFightItemReqSendVo();
        messageVo.itemId = itemId;
        messageVo.location = location;
        // Stored before sending so the item view can match the later OnBattleUseItem signal to
        // this item.
        curUseItemId = itemId;
        NetManager.Ins.SendSocket(messageVo);
    }

    //闪电战: 战场上选中的落点
    public void SendPlayerLightningReq(int x, int y)
    {
        PlayerLightningReqSendVo messageVo = new PlayerLightningReqSendVo();
        messageVo.x = x;
        messageVo.y = y;
        NetManager.Ins.SendSocket(messageVo);
    }

    //使用所需点券
    public int GetConsumeNumByItemID(int itemId)
    {
        ItemVo item = ItemData.Ins.GetItem(itemId);
        if (item != null && item.messageVo != null)
        {
            int consumeItemNum = 0;
            if (!string.IsNullOrEmpty(item.messageVo.param))
            {
                // The first field must be numeric text, because long.Parse throws on anything
                // else.
                long time = long.Parse(item.messageVo.param.Split(';')[0]);
                TimeSpan span = Game.Ins.serverTime - WorldData.Ins.JavaTimeToCSharpTime(time);
                if (span.Days < 1)
                {
                    if (item.messageVo.param.Split(';').Length >= 2)
                    {
                        consumeItemNum = GameUtil.IntParse(item.messageVo.param.Split(';')[1]);
                    }
                   
                }
            }
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
            if (itemConfigVo != null)
            {
                string[] costItemParam = itemConfigVo.param3.Split(';');
                if (costItemParam.Length >= 2)//修正策划表的bug
                {
                    int costItemAdd = GameUtil.IntParse(itemConfigVo.param3.Split(';')[1]);
                    int firstCostItemNum = GameUtil.IntParse(itemConfigVo.param3.Split(';')[0]);
                    return (consumeItemNum * costItemAdd + firstCostItemNum);
                }
                return 0;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
            if (itemConfigVo != null)
            {
                string[] costItemParam = itemConfigVo.param3.Split(';');
                if (costItemParam.Length >= 2)//修正策划表的bug
                {
                    int costItemAdd = GameUtil.IntParse(itemConfigVo.param3.Split(';')[1]);
                    int firstCostItemNum = GameUtil.IntParse(itemConfigVo.param3.Split(';')[0]);
                    return (0 * costItemAdd + firstCostItemNum);
                }
                return 0;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// True once the current scene's reward progress reaches its maximum. False when the scene has
    /// no city attack info.
    /// </summary>
    public bool IsMeritComplete()
    {
        AtkCityInfoMessageVo atkCityInfo = GetAtkCityInfo(BattleMgr.Ins.curSceneId);
        if (atkCityInfo != null)
        {
            return atkCityInfo.rewardProgress >= atkCityInfo.rewardMaxProgress;
        }
        return false;
    }
    #endregion
}
