/*
 * Holds the client's expedition state and sends the expedition requests. Receive handlers push
 * server data in through the Update methods. Each Update method stores the data first and then
 * calls its matching delegate, so subscribers such as ExpeditionMediator redraw from state that is
 * already current. Challengeable players are kept in a dictionary keyed by role id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ExpeditionData : BaseData
{
    /// <summary>
    /// Called by UpdateCurExpedInfo. ExpeditionMediator adds its UpdateExpedInfo handler here.
    /// </summary>
    public Action updateExpedInfoDelegate;
    /// <summary>
    /// Called by both UpdateExpedPlayerInfo overloads. ExpeditionMediator adds its
    /// UpdateExpedPlayers handler here.
    /// </summary>
    public Action updateExpedPlayerDelegate;
    /// <summary>
    /// Called by UpdateCurExpedPlayer.
    /// </summary>
    public Action updateCurExpedPlayerDelegate;

    public ExpedInfoMessageVo curExpedInfoMessageVo;
    public ExpedPlayerMessageVo curExpedPlayerMessageVo = new ExpedPlayerMessageVo();
    public Dictionary<long, ExpedPlayerMessageVo> dicExpedPlayer_Vo = new Dictionary<long, ExpedPlayerMessageVo>();

    public bool isWin;
    public bool baocangState;
    public List<ShowItemMessageVo> itemRewardList = new List<ShowItemMessageVo>();

    public static ExpeditionData Ins
    {
        get { return DataManager.Ins.GetBaseData<ExpeditionData>(); }
    }

    /// <summary>
    /// The delegates are nulled as well, so handlers added before a reset get no further calls and
    /// must subscribe again.
    /// </summary>
    public override void Reset()
    {
        updateExpedInfoDelegate = null;
        updateExpedPlayerDelegate = null;
        updateCurExpedPlayerDelegate = null;

        curExpedInfoMessageVo = null;
        curExpedPlayerMessageVo = null;
        dicExpedPlayer_Vo.Clear();

        isWin = false;
        baocangState = false;
        itemRewardList.Clear();
    }
    //获取可挑战的玩家
    public void SendGetCanAtkPlayersReq()
    {
        GetCanAtkPlayersReqSendVo sendVo = new GetCanAtkPlayersReqSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    //挑战玩家
    public void SendChallengeReq(long playerid, int serverid)
    {
        ChallengeReqSendVo sendVo = new ChallengeReqSendVo();
        sendVo.playerid = playerid;
        sendVo.serverid = serverid;
        NetManager.Ins.SendSocket(sendVo);
    }

    //同意应战
    public void SendAgainstReq()
    {
        AgainstReqSendVo sendVo = new AgainstReqSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    //放弃应战
    public void SendRetreatReq()
    {
        RetreatReqSendVo sendVo = new RetreatReqSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// Stores the result before opening the result window, so the window sees the new values. The
    /// reward list held here is the caller's own list object.
    /// </summary>
    public void UpdateBattleResult(bool isWin, bool baocangState, List<ShowItemMessageVo> itemRewardList)
    {
        this.isWin = isWin;
        this.itemRewardList = itemRewardList;
        this.baocangState = baocangState;
        MediatorManager.Ins.GetBaseMediator<InstanceBattleResultMediator>().OpenUIByBattleType(ESceneType.expedition);

    }

    /// <summary>
    /// The first info object is kept as it is, and later ones are merged into it through
    /// UpdateData. References to curExpedInfoMessageVo therefore stay the same object until Reset
    /// sets it to null.
    /// </summary>
    public void UpdateCurExpedInfo(ExpedInfoMessageVo expedInfoMessageVo)
    {
        if (curExpedInfoMessageVo == null)
        {
            curExpedInfoMessageVo = expedInfoMessageVo;
        }
        else
        {
            curExpedInfoMessageVo.UpdateData(expedInfoMessageVo);
        }

        if (updateExpedInfoDelegate != null)
        {
            updateExpedInfoDelegate();
        }
    }

    /// <summary>
    /// Rebuilds the dictionary from the list. When a roleid repeats, only its first entry is kept,
    /// so ids 7, 9, 7 leave two entries.
    /// </summary>
    public void UpdateExpedPlayerInfo(List<ExpedPlayerMessageVo> expedPlayerList)
    {
        if (dicExpedPlayer_Vo != null)
        {
            dicExpedPlayer_Vo.Clear();
            for (int i = 0; i < expedPlayerList.Count; i++)
            {
                if (!dicExpedPlayer_Vo.ContainsKey(expedPlayerList[i].roleid))
                {
                    dicExpedPlayer_Vo.Add(expedPlayerList[i].roleid, expedPlayerList[i]);
                }
            }
        }

        if (updateExpedPlayerDelegate != null)
        {
            updateExpedPlayerDelegate();
        }
    }

    /// <summary>
    /// Replaces the current player outright, with no merge.
    /// </summary>
    public void UpdateCurExpedPlayer(ExpedPlayerMessageVo messageVo)
    {
        curExpedPlayerMessageVo = messageVo;
        if (updateCurExpedPlayerDelegate != null)
        {
            updateCurExpedPlayerDelegate();
        }
    }

    /// <summary>
    /// Copies state and challStartTime onto the entry whose roleid matches, and sets state to 1 on
    /// every other entry. If no entry matches, every entry ends at state 1.
    /// </summary>
    public void UpdateExpedPlayerInfo(ExpedPlayerMessageVo expedPlayer)
    {
        foreach (ExpedPlayerMessageVo expedPlayerMessageVo in dicExpedPlayer_Vo.Values)
        {
            if (expedPlayerMessageVo.roleid == expedPlayer.roleid)
            {
                expedPlayerMessageVo.state = expedPlayer.state;
                expedPlayerMessageVo.challStartTime = expedPlayer.challStartTime;
            }
            else
            {
                expedPlayerMessageVo.state = 1;
            }
        }

        if (updateExpedPlayerDelegate != null)
        {
            updateExpedPlayerDelegate();
        }
    }
}
