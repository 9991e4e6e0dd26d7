/*
 * Caches the assistant's per-session state: which privilege tabs are open, which building and
 * government-affair types are switched on, and the pending attack-town rewards keyed by award id.
 * InitData builds the default keys and applies the server snapshot. Network receivers then call
 * the Update and Delete methods, and UI code listens through the three Action fields. Reset
 * empties everything, including the listeners, and must run before InitData is called again
 * because InitData uses Dictionary.Add, which throws on keys that already exist.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PrivilegeAssistantData : BaseData
{
    /// <summary>
    /// Privilege tab id maps to open. Only keys 1–4 exist, and all of them start closed.
    /// </summary>
    public Dictionary<int, bool> dicOpenPrivilegeTab = new Dictionary<int, bool>();
    /// <summary>
    /// Building type maps to enabled. Keys are 1–12.
    /// </summary>
    public Dictionary<int, bool> dicOpenBuildingType = new Dictionary<int, bool>();
    /// <summary>
    /// Affair type maps to enabled. Only keys 1, 2, 3 and 9 exist.
    /// </summary>
    public Dictionary<int, bool> dicOpenAffairType = new Dictionary<int, bool>();
    /// <summary>
    /// Reward entries keyed by award id, filled and read by the UpdateAtkTownReward and Get
    /// methods.
    /// </summary>
    public Dictionary<long, AtkTownRewardVo> dicAtkTownRewardType_Vo = new Dictionary<long, AtkTownRewardVo>();

    public Action<long> DeleteAtkTownRewardDelegate;
    public Action<long> AddAtkTownRewardDelegate;
    public Action OpenPrivilegeTabDelegate;

    public static PrivilegeAssistantData Ins
    {
        // Resolved through DataManager on every access; no reference is cached here.
        get { return DataManager.Ins.GetBaseData<PrivilegeAssistantData>(); }
    }

    public override void Reset()
    {
        // Listeners are dropped together with the data, so views have to subscribe again after a
        // reset.
        DeleteAtkTownRewardDelegate = null;
        AddAtkTownRewardDelegate = null;
        OpenPrivilegeTabDelegate = null;
        dicOpenPrivilegeTab.Clear();
        dicOpenBuildingType.Clear();
        dicOpenAffairType.Clear();
        dicAtkTownRewardType_Vo.Clear();
    }

    /// <summary>
    /// The reply handler applies only type 1 (affairs) and type 3 (buildings). The caller's list
    /// object is placed straight into the request.
    /// </summary>
    public void SendUpdateAideConfigReq(int type, List<int> switchs)
    {
        UpdateAideConfigReqSendVo sendVo = new UpdateAideConfigReqSendVo();
        sendVo.type = type;
        sendVo.switchs = switchs;
        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendReceiveAideAtkCityAwardReq(long awardId)
    {
        ReceiveAideAtkCityAwardReqSendVo sendVo = new ReceiveAideAtkCityAwardReqSendVo();
        sendVo.awardId = awardId;
        NetManager.Ins.SendSocket(sendVo);
    }


    public void InitData(AideInfoMessageVo aideInfo)
    {
        // Default keys are created here so that the Update methods below, which ignore unknown
        // ids, have entries to change.
        for (int i = 1; i <= 4; i++)
        {
            dicOpenPrivilegeTab.Add(i, false);
        }

        for (int i = 1; i <= 12; i++)
        {
            dicOpenBuildingType.Add(i, true);
        }

        dicOpenAffairType.Add(2, true);
        dicOpenAffairType.Add(3, true);
        dicOpenAffairType.Add(1, true);
        dicOpenAffairType.Add(9, true);

        // With a null snapshot only the defaults remain: tabs closed, all buildings and affairs
        // enabled.
        if (aideInfo != null)
        {
            UpdatePrivilegeOpenTabData(aideInfo.privilege);
            UpdateOpenBuildingTypeData(aideInfo.buildSwitch);
            UpdateOpenAffairTypeData(aideInfo.goveAffSwitch);
            UpdateAtkTownReward(aideInfo.atkCityAwards);
        }
    }

    /// <summary>
    /// Sets each listed id that already exists to open and skips unknown ids; tabs are never closed
    /// here. Listeners are notified even when the list is null.
    /// </summary>
    public void UpdatePrivilegeOpenTabData(List<int> privilege)
    {
        if (privilege != null)
        {
            int count = privilege.Count;
            for (int i = 0; i < count; i++)
            {
                if (dicOpenPrivilegeTab.ContainsKey(privilege[i]) == true)
                {
                    dicOpenPrivilegeTab[privilege[i]] = true;
                }
            }
        }
        if (OpenPrivilegeTabDelegate != null)
        {
            OpenPrivilegeTabDelegate();
        }
    }

    /// <summary>
    /// The list names types to switch off. Every known type is first reset to enabled, then each
    /// listed one is disabled. For example, [3, 15] disables building 3, ignores 15 because it is
    /// outside 1–12, and leaves the rest enabled.
    /// </summary>
    public void UpdateOpenBuildingTypeData(List<int> buildSwitch)
    {
        for (int i = 1; i <= 12; i++)
        {
            if (dicOpenBuildingType.ContainsKey(i) == true)
            {
                dicOpenBuildingType[i] = true;
            }
        }
        if (buildSwitch != null)
        {
            int count = buildSwitch.Count;
            for (int i = 0; i < count; i++)
            {
                if (dicOpenBuildingType.ContainsKey(buildSwitch[i]) == true)
                {
                    dicOpenBuildingType[buildSwitch[i]] = false;
                }
            }
        }
    }

    /// <summary>
    /// Follows the same reset-then-disable rule as buildings: affairs 1, 2, 3 and 9 are enabled,
    /// then each listed affair that exists is disabled.
    /// </summary>
    public void UpdateOpenAffairTypeData(List<int> goveAffSwitch)
    {
        if (dicOpenAffairType.ContainsKey(2) == true)
        {
            dicOpenAffairType[2] = true;
        }
        if (dicOpenAffairType.ContainsKey(2) == true)
        {
            dicOpenAffairType[3] = true;
        }
        if (dicOpenAffairType.ContainsKey(2) == true)
        {
            dicOpenAffairType[1] = true;
        }
        if (dicOpenAffairType.ContainsKey(2) == true)
        {
            dicOpenAffairType[9] = true;
        }
        if (goveAffSwitch != null)
        {
            int count = goveAffSwitch.Count;
            for (int i = 0; i < count; i++)
            {
                if (dicOpenAffairType.ContainsKey(goveAffSwitch[i]) == true)
                {
                    dicOpenAffairType[goveAffSwitch[i]] = false;
                }
            }
        }
    }

    /// <summary>
    /// 更新攻城奖励
    /// </summary>
    public AtkTownRewardVo UpdateAtkTownReward(AtkCityAwardInfoMessageVo atkCityAwardInfoMessageVo)
    {
        // A null input adds nothing and returns null.
        if (atkCityAwardInfoMessageVo == null)
        {
            return null;
        }
        long id = atkCityAwardInfoMessageVo.id;
        // Upsert by id. An existing entry either merges the new data into its stored message
        // through UpdateData or adopts the new message if it has none; an unknown id gets a new
        // AtkTownRewardVo.
        if (dicAtkTownRewardType_Vo.ContainsKey(id) == true)
        {
            if (dicAtkTownRewardType_Vo[id].messageVo != null)
            {
                dicAtkTownRewardType_Vo[id].messageVo.UpdateData(atkCityAwardInfoMessageVo);
            }
            else
            {
                dicAtkTownRewardType_Vo[id].messageVo = atkCityAwardInfoMessageVo;
            }
        }
        else
        {
            AtkTownRewardVo vo = new AtkTownRewardVo(id, atkCityAwardInfoMessageVo);
            dicAtkTownRewardType_Vo.Add(id, vo);
        }
        // Returns the stored entry, not the message that was passed in.
        return dicAtkTownRewardType_Vo[id];
    }

    /// <summary>
    /// Applies each award in list order through the single-award overload below, so listeners fire
    /// once per award.
    /// </summary>
    public void UpdateAtkTownReward(List<GetAtkCityAwardContentRespMessageVo> messageVoList)
    {
        int count = messageVoList.Count;
        for (int i = 0; i < count; i++)
        {
            UpdateAtkTownReward(messageVoList[i]);
        }
    }

    public void UpdateAtkTownReward(GetAtkCityAwardContentRespMessageVo messageVo)
    {
        if (messageVo == null)
        {
            return;
        }

        // A minimal info message carrying only cityId and id is upserted first, so the entry
        // exists before rank and lit ids are set on it.
        AtkCityAwardInfoMessageVo infoMessageVo = new AtkCityAwardInfoMessageVo();
        infoMessageVo.cityId = messageVo.cityId;
        infoMessageVo.id = messageVo.id;

        UpdateAtkTownReward(infoMessageVo);

        long id = messageVo.id;

        if (dicAtkTownRewardType_Vo.ContainsKey(id) == true)
        {
            dicAtkTownRewardType_Vo[id].rankIndex = messageVo.rank;
            // The award's csvIds list object is stored as lightIdList.
            dicAtkTownRewardType_Vo[id].lightIdList =messageVo.csvIds;
            dicAtkTownRewardType_Vo[id].UpdateInfo();


            // Each lit wall id removes a gray marker equal to its type × 100 + 1; for example, a
            // type-3 wall removes 301. Ids with no config, or with a type outside 1–7, leave
            // grayIdList unchanged.
            for (int i = 0, len = messageVo.csvIds.Count; i < len; i++)
            {
                AtkWallConfigVo atkWallConfigVo = ConfigManager.Ins.Get<AtkWallConfigVo>(messageVo.csvIds[i]);
                if (atkWallConfigVo != null)
                {
                    if (atkWallConfigVo.type == 1)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(101);
                    }
                    else if (atkWallConfigVo.type == 2)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(201);
                    }
                    else if (atkWallConfigVo.type == 3)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(301);
                    }
                    else if (atkWallConfigVo.type == 4)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(401);
                    }
                    else if (atkWallConfigVo.type == 5)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(501);
                    }
                    else if (atkWallConfigVo.type == 6)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(601);
                    }
                    else if (atkWallConfigVo.type == 7)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(701);
                    }
                }
            }
        }
        else
        {
            LogUtil.Log_chq("不存在攻城奖励id:" + id);
        }

        // Listeners receive the award id whichever branch above was taken.
        if (AddAtkTownRewardDelegate != null)
        {
            AddAtkTownRewardDelegate(id);
        }
    }

    public void DeleteAtkTownReward(long rewardId)
    {
        // -1 means every award: all are cleared, and listeners are notified with -1.
        if (rewardId == -1)
        {
            dicAtkTownRewardType_Vo.Clear();
        }
        else
        {
            if (dicAtkTownRewardType_Vo.ContainsKey(rewardId) == true)
            {
                dicAtkTownRewardType_Vo.Remove(rewardId);
            }
            else
            {
                // An unknown id logs an error and returns before notifying listeners.
                LogUtil.LogError_sys("不存在该攻城奖励ID");
                return;
            }
        }
        if (DeleteAtkTownRewardDelegate != null)
        {
            DeleteAtkTownRewardDelegate(rewardId);
        }
    }

    /// <summary>
    /// Returns a new list, so callers can change it without touching the dictionary; the entries
    /// themselves are shared. Order follows dictionary enumeration.
    /// </summary>
    public List<AtkTownRewardVo> GetAtkTownRewardList()
    {
        List<AtkTownRewardVo> returnList = new List<AtkTownRewardVo>();
        foreach (var item in dicAtkTownRewardType_Vo.Values)
        {
            returnList.Add(item);
        }
        return returnList;
    }

    public AtkTownRewardVo GetAtkTownRewardVo(long rewardId)
    {
        // Returns null when the id is absent.
        if (dicAtkTownRewardType_Vo.ContainsKey(rewardId) == true)
        {
            return dicAtkTownRewardType_Vo[rewardId];
        }
        return null;
    }
}
