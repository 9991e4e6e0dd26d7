/*
 * Holds the client's copy of general data and tells UI code about changes through action fields.
 * Generals are kept by type in a dictionary and in arrival order in a list, and entries stay after
 * a general is lost, with isExist set to false. The team is an array of general types, and
 * red-point and fighting queries combine it with the owned generals. A stamina-supply queue is
 * counted down by Update, and rob reports wait in a FIFO queue. The Send methods only build and
 * send request objects and change no local state.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 武将数据: 拥有的武将 (按武将类型), 出征队伍, 补充体力队列, 被抢夺报告
/// </summary>
public class GeneralData : BaseData
{
    /// <summary>
    /// 队伍位置数 (TeamMessageVo.generalTypes)
    /// </summary>
    public const int TEAM_SIZE = 9;
    /// <summary>
    /// 界面上的队伍位置数 (第4、5个按主公等级开放)
    /// </summary>
    public const int TEAM_SHOW_SIZE = 5;

    //武将状态 (GeneralMessageVo.state): 0 空闲 1 出征队伍中
    private const int STATE_IDLE = 0;
    //授印状态 (GeneralMessageVo.grantState): 1 可授印 2 已授印
    private const int GRANT_STATE_CAN = 1;

    /// <summary>
    /// Reset sets every one of these action fields to null, so any window that subscribed before
    /// Reset has to subscribe again afterwards.
    /// </summary>
    public System.Action generalSupplyStartDelegate;
    public System.Action generalSupplyCompleteDelegate;
    public System.Action updateTeamFightingDelegate;
    public System.Action robbedGeneralEnqueueDelegate;
    public System.Action updateTeamDelegate;
    public System.Action updateGeneralListDelegate;
    /// <summary>
    /// 参数为武将类型
    /// </summary>
    public Action<int> updateGeneralDelegate;
    /// <summary>
    /// Add and delete receive the general type, and only the single-message UpdateGeneral with
    /// isNotify true raises them.
    /// </summary>
    public Action<int> addGeneralDelegate;
    public Action<int> deleteGeneralDelegate;

    //武将类型 -> 武将 (包括被抢走的 isExist == false)
    private Dictionary<int, GeneralVo> dicGeneral = new Dictionary<int, GeneralVo>();
    //收到的顺序
    private List<GeneralVo> listGeneral = new List<GeneralVo>();
    /// <summary>
    /// Holds the general type for each slot, with 0 for an empty slot. It has at least TEAM_SIZE
    /// entries, and more if the last team message was longer.
    /// </summary>
    private int[] team = new int[TEAM_SIZE];
    //上次通知的队伍战力
    private int teamFighting;
    //补充体力队列: 正在补充的在最前, 其后按先来先补
    private List<GeneralSupplyMessageVo> listSupply = new List<GeneralSupplyMessageVo>();
    /// <summary>
    /// Filled by RobGeneralEnqueue and read front-first through RobGeneralPeek and
    /// RobGeneralDequeue.
    /// </summary>
    private Queue<GeneralRobInfoMessageVo> queRobInfo = new Queue<GeneralRobInfoMessageVo>();

    /// <summary>
    /// Looked up from DataManager on every access, not cached here.
    /// </summary>
    public static GeneralData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<GeneralData>();
        }
    }

    /// <summary>
    /// Replaces the team with a fresh zeroed array of TEAM_SIZE rather than clearing the old one,
    /// so copies handed out by GetTeam keep their values.
    /// </summary>
    public override void Reset()
    {
        dicGeneral.Clear();
        listGeneral.Clear();
        team = new int[TEAM_SIZE];
        teamFighting = 0;
        listSupply.Clear();
        queRobInfo.Clear();

        generalSupplyStartDelegate = null;
        generalSupplyCompleteDelegate = null;
        updateTeamFightingDelegate = null;
        robbedGeneralEnqueueDelegate = null;
        updateTeamDelegate = null;
        updateGeneralListDelegate = null;
        updateGeneralDelegate = null;
        addGeneralDelegate = null;
        deleteGeneralDelegate = null;
    }

    /// <summary>
    /// 补充体力倒计时
    /// </summary>
    public override void Update(float deltaTime)
    {
        // Only the head of the supply queue counts down, and the others wait until it is removed.
        if (listSupply.Count == 0)
        {
            return;
        }
        GeneralSupplyMessageVo vo = listSupply[0];
        vo.curLeftTime -= deltaTime;
        // If the head has 0.5 s left and deltaTime is 0.7, it reaches -0.2, is clamped to 0 and
        // removed. The overshoot is not carried into the next entry, which starts counting on the
        // following frame.
        if (vo.curLeftTime <= 0f)
        {
            vo.curLeftTime = 0f;
            listSupply.RemoveAt(0);
            OnSupplyComplete();
        }
    }

    //================== 武将 ==================

    /// <summary>
    /// 拥有的武将 (被抢走的不算), 没有返回 null
    /// </summary>
    public GeneralVo GetGeneral(int generalType)
    {
        // Filters on isExist, so a general that was lost returns null here even though MGetGeneral
        // still finds it.
        GeneralVo vo = MGetGeneral(generalType);
        if (vo != null && vo.messageVo != null && vo.messageVo.isExist)
        {
            return vo;
        }
        return null;
    }

    /// <summary>
    /// 收到过的武将, 包括被抢走的 (messageVo.isExist == false)
    /// </summary>
    public GeneralVo MGetGeneral(int generalType)
    {
        GeneralVo vo;
        // TryGetValue leaves vo null for an unknown type, so this returns null rather than
        // throwing.
        dicGeneral.TryGetValue(generalType, out vo);
        return vo;
    }

    /// <summary>
    /// 拥有的武将 (新列表, 调用者可以排序)
    /// </summary>
    public List<GeneralVo> GetGeneralList()
    {
        // Builds a new list on each call in arrival order, skipping lost generals. Sorting it does
        // not disturb listGeneral.
        List<GeneralVo> list = new List<GeneralVo>();
        foreach (GeneralVo vo in listGeneral)
        {
            if (vo.messageVo != null && vo.messageVo.isExist)
            {
                list.Add(vo);
            }
        }
        return list;
    }

    /// <summary>
    /// 图鉴: 曾经得到过的武将数据
    /// </summary>
    public GeneralMessageVo GetGeneralHandBook(int generalType)
    {
        // Returns the stored message whether or not the general is still owned, and null only for
        // a type never received.
        GeneralVo vo = MGetGeneral(generalType);
        return vo != null ? vo.messageVo : null;
    }

    /// <summary>
    /// 更新多个武将, 最后通知武将列表变化
    /// </summary>
    public void UpdateGeneral(List<GeneralMessageVo> list)
    {
        if (list == null)
        {
            return;
        }
        // The list form never raises add, delete or update for a single general, only one list
        // notification after all entries are stored.
        foreach (GeneralMessageVo messageVo in list)
        {
            SetGeneral(messageVo);
        }
        if (updateGeneralListDelegate != null)
        {
            updateGeneralListDelegate();
        }
    }

    /// <summary>
    /// 更新一个武将
    /// </summary>
    /// <param name="isNotify">true: 通知这个武将的增加/更新/失去; false: 通知武将列表变化</param>
    public void UpdateGeneral(GeneralMessageVo messageVo, bool isNotify = false)
    {
        if (messageVo == null)
        {
            return;
        }
        // With isNotify false even an add or a loss is reported only as a list change.
        int change = SetGeneral(messageVo);
        if (!isNotify)
        {
            if (updateGeneralListDelegate != null)
            {
                updateGeneralListDelegate();
            }
            return;
        }
        Action<int> action;
        if (change == CHANGE_ADD)
        {
            action = addGeneralDelegate;
        }
        else if (change == CHANGE_DELETE)
        {
            action = deleteGeneralDelegate;
        }
        else
        {
            action = updateGeneralDelegate;
        }
        if (action != null)
        {
            action(messageVo.type);
        }
    }

    private const int CHANGE_UPDATE = 0;
    private const int CHANGE_ADD = 1;
    private const int CHANGE_DELETE = 2;

    //存入武将, 返回对拥有的武将是增加、失去还是更新
    private int SetGeneral(GeneralMessageVo messageVo)
    {
        if (messageVo == null)
        {
            return CHANGE_UPDATE;
        }
        GeneralVo vo;
        bool wasOwned = false;
        // wasOwned must be read before messageVo is replaced, because the add or delete decision
        // compares the old ownership with the new.
        if (dicGeneral.TryGetValue(messageVo.type, out vo))
        {
            wasOwned = vo.messageVo != null && vo.messageVo.isExist;
            vo.messageVo = messageVo;
            vo.UpdateInfo();
        }
        else
        {
            // New types go into both the dictionary and the list, and only Reset removes them, so
            // a lost general keeps its place in arrival order.
            vo = new GeneralVo(messageVo.type, messageVo);
            dicGeneral.Add(messageVo.type, vo);
            listGeneral.Add(vo);
        }
        // Not owned before and isExist now gives ADD, owned before and isExist false gives DELETE,
        // and anything else gives UPDATE. That includes a first message that arrives with isExist
        // false, which is stored only for the handbook.
        if (messageVo.isExist && !wasOwned)
        {
            return CHANGE_ADD;
        }
        if (!messageVo.isExist && wasOwned)
        {
            return CHANGE_DELETE;
        }
        return CHANGE_UPDATE;
    }

    //================== 队伍 ==================

    /// <summary>
    /// 队伍中每个位置的武将类型, 0 为空 (副本, 可修改后 SendGeneralTeamChange)
    /// </summary>
    public int[] GetTeam()
    {
        // Returns a copy so callers can edit slots and pass them to SendGeneralTeamChange without
        // changing stored state; the stored team changes only through UpdateTeam.
        return (int[])team.Clone();
    }

    public void UpdateTeam(TeamMessageVo teamMessageVo)
    {
        if (teamMessageVo == null || teamMessageVo.generalTypes == null)
        {
            return;
        }
        // A 5-element message gives a 9-slot array with slots 5 to 8 set to 0, while a 12-element
        // message gives 12 slots.
        team = new int[Math.Max(TEAM_SIZE, teamMessageVo.generalTypes.Length)];
        Array.Copy(teamMessageVo.generalTypes, team, teamMessageVo.generalTypes.Length);
        if (updateTeamDelegate != null)
        {
            updateTeamDelegate();
        }
    }

    /// <summary>
    /// 队伍某位置的武将, 空位或武将已失去返回 null
    /// </summary>
    public GeneralVo GetTeamGeneral(int index)
    {
        // A slot whose type is no longer owned also returns null, because GetGeneral filters on
        // isExist.
        if (index < 0 || index >= team.Length || team[index] == 0)
        {
            return null;
        }
        return GetGeneral(team[index]);
    }

    /// <summary>
    /// 队伍位置是否开放: 前3个一直开放, 第4、5个按主公等级
    /// </summary>
    public bool IsTeamLocationUnlock(int index)
    {
        // Slots from TEAM_SHOW_SIZE upward always count as locked, even though the team array
        // holds at least TEAM_SIZE slots.
        if (index < 0 || index >= TEAM_SHOW_SIZE)
        {
            return false;
        }
        if (index < 3)
        {
            return true;
        }
        // The player's level decides slots 3 and 4, each against its own open level from
        // CurConfigManager.
        int level = RoleData.Ins.GetCurRoleLevel();
        if (index == 3)
        {
            return level >= Singleton<CurConfigManager>.Ins.FourthGeneralOpenLevel;
        }
        return level >= Singleton<CurConfigManager>.Ins.FifthGeneralOpenLevel;
    }

    /// <summary>
    /// 开放的空位且有空闲武将可上阵 (红点)
    /// </summary>
    public bool IsTeamLocationEmpty(int index)
    {
        if (!IsTeamLocationUnlock(index) || GetTeamGeneral(index) != null)
        {
            return false;
        }
        foreach (GeneralVo vo in GetGeneralList())
        {
            // Array.IndexOf scans the whole team, hidden slots included. messageVo is non-null
            // here because GetGeneralList keeps only entries with a message.
            if (vo.messageVo.state == STATE_IDLE && Array.IndexOf(team, vo.type) < 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 队伍页签红点: 有可上阵的空位, 或队伍中的武将可镶宝石/补忠诚
    /// </summary>
    public bool HasTeamRedPoint()
    {
        // Only the shown slots are checked, and the first slot that needs attention ends the scan.
        for (int i = 0; i < TEAM_SHOW_SIZE; i++)
        {
            if (IsTeamLocationEmpty(i))
            {
                return true;
            }
            GeneralVo vo = GetTeamGeneral(i);
            // configVo is checked before the gem and loyalty red-point checks are called.
            if (vo != null && vo.configVo != null && (vo.HasGemRedPoint() || vo.HasLoyalRedPoint()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 武将页签红点: 有武将可授印/升级/补忠诚/镶宝石/换更好的装备
    /// </summary>
    public bool HasGeneralRedPoint()
    {
        foreach (GeneralVo vo in GetGeneralList())
        {
            if (vo.configVo != null && vo.HasRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 菜单武将按钮红点
    /// </summary>
    public bool HasRedPoint()
    {
        // Short-circuits, so the general-list scan runs only when the team has no red point.
        return HasTeamRedPoint() || HasGeneralRedPoint();
    }

    /// <summary>
    /// 是否有还没授印的红色武将
    /// </summary>
    public bool HadNotGrantRedGeneral()
    {
        foreach (GeneralVo vo in GetGeneralList())
        {
            // Counts only red-rarity generals whose grantState equals GRANT_STATE_CAN.
            if (vo.configVo != null && vo.configVo.eGeneralRare == ERare.hong && vo.messageVo.grantState == GRANT_STATE_CAN)
            {
                return true;
            }
        }
        return false;
    }

    //================== 战力 ==================

    /// <summary>
    /// 队伍战力 (队伍中武将战力之和)
    /// </summary>
    public int GetFighting()
    {
        int fighting = 0;
        // Sums every slot in the array, including those beyond TEAM_SHOW_SIZE; empty slots and
        // lost generals add nothing.
        for (int i = 0; i < team.Length; i++)
        {
            GeneralVo vo = GetTeamGeneral(i);
            if (vo != null)
            {
                fighting += vo.GetFighting();
            }
        }
        return fighting;
    }

    /// <summary>
    /// 重新计算队伍战力并通知
    /// </summary>
    /// <param name="isShowChange">战力变化时弹出战力变化提示</param>
    public void UpdateTeamFighting(bool isShowChange)
    {
        // Compares with the last computed value, which starts at 0 after Reset. For example, old
        // 1200 and new 1500 with isShowChange true opens the tip with 1200 and 1500, and the
        // fighting delegate fires whether or not the value changed.
        int oldFighting = teamFighting;
        teamFighting = GetFighting();
        if (isShowChange && oldFighting != teamFighting)
        {
            MediatorManager.Ins.GetBaseMediator<FightingChangeMediator>().FightingChange(oldFighting, teamFighting);
        }
        if (updateTeamFightingDelegate != null)
        {
            updateTeamFightingDelegate();
        }
    }

    //================== 星级 ==================

    /// <summary>
    /// 显示星级: 前 star 个星显示, 其余隐藏; 返回最后一个显示的星 (没有为 null)
    /// </summary>
    public CSprite SetStar(CSprite[] stars, CGrid grid, int star)
    {
        // With five sprites and star 3, indexes 0 to 2 are shown and 3 to 4 hidden, and stars[2]
        // is returned. With star at 0 or below nothing is shown and null is returned, and null
        // entries are skipped without affecting the rest.
        CSprite last = null;
        if (stars != null)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                if (stars[i] == null)
                {
                    continue;
                }
                bool show = i < star;
                stars[i].SetActive(show);
                if (show)
                {
                    last = stars[i];
                }
            }
        }
        if (grid != null)
        {
            // Reposition is called after all toggling, so the grid sees the final active states.
            grid.Reposition();
        }
        return last;
    }

    //================== 补充体力 ==================

    /// <summary>
    /// 补充体力推送: 加入队列 (已有的同一武将则更新), 完成的移出
    /// </summary>
    public void UpdateGeneralSupplement(GeneralSupplyMessageVo generalSupplyMessageVo)
    {
        if (generalSupplyMessageVo == null)
        {
            return;
        }
        // The remaining time is derived from the push itself: needTime 600 and passTime 450 give
        // 150 seconds.
        generalSupplyMessageVo.curLeftTime = generalSupplyMessageVo.needTime - generalSupplyMessageVo.passTime;
        int index = listSupply.FindIndex(vo => vo.generalType == generalSupplyMessageVo.generalType);
        // A finished push removes its general and raises completion only if that general was
        // queued; otherwise nothing is stored and no delegate fires.
        if (generalSupplyMessageVo.curLeftTime <= 0)
        {
            if (index >= 0)
            {
                listSupply.RemoveAt(index);
                OnSupplyComplete();
            }
            return;
        }
        // A replaced entry keeps its queue position, and new ones go to the end. If the head is
        // replaced, its countdown restarts from the new curLeftTime.
        if (index >= 0)
        {
            listSupply[index] = generalSupplyMessageVo;
        }
        else
        {
            listSupply.Add(generalSupplyMessageVo);
        }
        // The start delegate fires on every accepted push, even when the head did not change.
        if (generalSupplyStartDelegate != null)
        {
            generalSupplyStartDelegate();
        }
    }

    /// <summary>
    /// 正在补充体力的武将, 没有为 null
    /// </summary>
    public GeneralSupplyMessageVo GetGeneralSupplyMessageVo()
    {
        return listSupply.Count > 0 ? listSupply[0] : null;
    }

    public bool IsGeneralSupplying()
    {
        return listSupply.Count > 0;
    }

    /// <summary>
    /// 元宝补满 (3504): 全部完成
    /// </summary>
    public void GeneralSupplyComplete()
    {
        // Empties the whole queue and raises completion once. Because the list is then empty,
        // OnSupplyComplete does not raise the start delegate.
        listSupply.Clear();
        OnSupplyComplete();
    }

    /// <summary>
    /// Completion is reported first; the start delegate then follows only if another entry is now
    /// at the head.
    /// </summary>
    private void OnSupplyComplete()
    {
        if (generalSupplyCompleteDelegate != null)
        {
            generalSupplyCompleteDelegate();
        }
        //下一个开始
        if (listSupply.Count > 0 && generalSupplyStartDelegate != null)
        {
            generalSupplyStartDelegate();
        }
    }

    //================== 被抢夺 ==================

    public void RobGeneralEnqueue(GeneralRobInfoMessageVo robInfo)
    {
        if (robInfo == null)
        {
            return;
        }
        // Each single enqueue raises the delegate once.
        queRobInfo.Enqueue(robInfo);
        if (robbedGeneralEnqueueDelegate != null)
        {
            robbedGeneralEnqueueDelegate();
        }
    }

    public void RobGeneralEnqueue(List<GeneralRobInfoMessageVo> list)
    {
        // The list form raises the delegate once per batch, skips null entries, and stays silent
        // for a null or empty list.
        if (list == null || list.Count == 0)
        {
            return;
        }
        foreach (GeneralRobInfoMessageVo robInfo in list)
        {
            if (robInfo != null)
            {
                queRobInfo.Enqueue(robInfo);
            }
        }
        if (robbedGeneralEnqueueDelegate != null)
        {
            robbedGeneralEnqueueDelegate();
        }
    }

    public GeneralRobInfoMessageVo RobGeneralPeek()
    {
        // Checks Count first because Queue.Peek and Queue.Dequeue throw on an empty queue, so both
        // readers return null instead.
        return queRobInfo.Count > 0 ? queRobInfo.Peek() : null;
    }

    public GeneralRobInfoMessageVo RobGeneralDequeue()
    {
        return queRobInfo.Count > 0 ? queRobInfo.Dequeue() : null;
    }

    //================== 请求 ==================

    /// <summary>
    /// 元宝补满体力 (302037)
    /// </summary>
    public void SendGeneralGoldSupplement()
    {
        NetManager.Ins.SendSocket(new GeneralGoldSupplementSendVo());
    }

    /// <summary>
    /// 修改出征队伍 (302017)
    /// </summary>
    public void SendGeneralTeamChange(int[] generalTypes)
    {
        GeneralTeamChangeSendVo vo = new GeneralTeamChangeSendVo();
        // The array is sent as given; a copy from GetTeam is the expected source.
        vo.generalTypes = generalTypes;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 武将升级 (302001)
    /// </summary>
    public void SendGeneralUp(int generalType)
    {
        GeneralUpgradeSendVo vo = new GeneralUpgradeSendVo();
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 授印 (302003)
    /// </summary>
    public void SendGeneralGrant(int generalType)
    {
        GeneralGrantSendVo vo = new GeneralGrantSendVo();
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 解除授印 (302005)
    /// </summary>
    public void SendGeneralGrantRelieve(int generalType)
    {
        GeneralGrantRelieveSendVo vo = new GeneralGrantRelieveSendVo();
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 镶嵌宝石 (302007)
    /// </summary>
    public void SendGeneralGemIn(int generalType, int gemId)
    {
        GeneralGemInSendVo vo = new GeneralGemInSendVo();
        vo.generalType = generalType;
        vo.gemId = gemId;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 卸下宝石 (302009)
    /// </summary>
    public void SendGeneralGemOut(int generalType)
    {
        GeneralGemOutSendVo vo = new GeneralGemOutSendVo();
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 穿一件装备 (302011)
    /// </summary>
    public void SendGeneralEquipIn(int generalType, long equipId)
    {
        GeneralEquipsInSendVo vo = new GeneralEquipsInSendVo();
        vo.generalType = generalType;
        vo.equipId = equipId;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 一键穿装备 (302013)
    /// </summary>
    public void SendGeneralEquipsAllIn(int generalType)
    {
        GeneralEquipsAllInSendVo vo = new GeneralEquipsAllInSendVo();
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 卸下一件装备 (302015)
    /// </summary>
    public void SendGeneralEquipOut(int generalType, long equipId)
    {
        GeneralEquipsOutSendVo vo = new GeneralEquipsOutSendVo();
        vo.generalType = generalType;
        vo.equipId = equipId;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 补充忠诚 (302031)
    /// </summary>
    public void SendGeneralAddLoyals(int generalType)
    {
        GeneralAddLoyalsSendVo vo = new GeneralAddLoyalsSendVo();
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }
}
