/*
 * Caches recruit data from the server: general recruit records keyed by leaderId and a single
 * renown record. Incoming records are merged into objects already stored, and each change is
 * announced through Action fields that listeners assign. A general record with operate 1 is a
 * deletion. The red-point checks scan this cache, and the Send methods only build request objects
 * and pass them to NetManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据层只作数据的存储和更新，不作业务处理
/// </summary>
public class RecruitData : BaseData
{
    public static RecruitData Ins
    {
        get { return DataManager.Ins.GetBaseData<RecruitData>(); }
    }

    /// <summary>
    /// Drops the cached general records, the renown record and both general-recruit listeners, so
    /// listeners must be assigned again after a reset.
    /// </summary>
    public override void Reset()
    {
        dicLeaderId_RecruitGeneralInfo.Clear();

        updateRecruitGeneralInfoDelegate = null;
        deleteRecruitGeneralInfoDelegate = null;
        recruitRenownInfoMessageVo = null;
    }

    /// <summary>
    /// Called with the leaderId after a record is added or merged; the delete delegate is called
    /// after a removal. Assignment replaces any earlier listener.
    /// </summary>
    public Action<int> updateRecruitGeneralInfoDelegate;
    public Action<int> deleteRecruitGeneralInfoDelegate;
    /// <summary>
    /// Holds at most one record per leader. Once an object is stored, later updates go to its
    /// UpdateData and do not replace it.
    /// </summary>
    private Dictionary<int, RecruitGeneralInfoMessageVo> dicLeaderId_RecruitGeneralInfo = new Dictionary<int, RecruitGeneralInfoMessageVo>();

    public void UpdateRecruitGeneralInfo(List<RecruitGeneralInfoMessageVo> recruitList)
    {
        foreach (var v in recruitList)
        {
            UpdateRecruitGeneralInfo(v);
        }
    }
    /// <summary> 更新武将招募信息，存储后将一直保留，直到武将列表界面弹出后再清除 </summary>
    public RecruitGeneralInfoMessageVo UpdateRecruitGeneralInfo(RecruitGeneralInfoMessageVo receiveMessageVo)
    {
        if (receiveMessageVo == null)
        {
            return null;
        }
        // A record with operate 1 is treated as a removal and returns null.
        if (receiveMessageVo.operate == 1)
        {
            DeleteRecruitGeneralInfo(receiveMessageVo);
            return null;
        }
        int leaderId = receiveMessageVo.leaderId;
        if (dicLeaderId_RecruitGeneralInfo.ContainsKey(leaderId))
        {
            if (dicLeaderId_RecruitGeneralInfo[leaderId] != null)
            {
                dicLeaderId_RecruitGeneralInfo[leaderId].UpdateData(receiveMessageVo);
            }
            else
            {
                // A key mapped to null is filled with the incoming object.
                dicLeaderId_RecruitGeneralInfo[leaderId] = receiveMessageVo;
            }
        }
        else
        {
            dicLeaderId_RecruitGeneralInfo.Add(leaderId, receiveMessageVo);
        }
        // The listener runs after the store is updated, so it can read the new record back with
        // GetRecruitGeneralInfo.
        if (updateRecruitGeneralInfoDelegate != null)
        {
            updateRecruitGeneralInfoDelegate(leaderId);
        }
        // Returns the stored object, which can be an older instance than the argument.
        return dicLeaderId_RecruitGeneralInfo[leaderId];
    }

    private void DeleteRecruitGeneralInfo(RecruitGeneralInfoMessageVo receiveMessageVo)
    {
        int leaderId = receiveMessageVo.leaderId;
        // An unknown leader causes no removal and no event.
        if (dicLeaderId_RecruitGeneralInfo.ContainsKey(leaderId))
        {
            dicLeaderId_RecruitGeneralInfo.Remove(leaderId);
            if (deleteRecruitGeneralInfoDelegate != null)
            {
                deleteRecruitGeneralInfoDelegate(leaderId);
            }
        }
    }

    /// <summary> 通过武将的ID获取招募武将的信息 </summary>
    public RecruitGeneralInfoMessageVo GetRecruitGeneralInfo(int leaderId)
    {
        if (dicLeaderId_RecruitGeneralInfo.ContainsKey(leaderId))
        {
            return dicLeaderId_RecruitGeneralInfo[leaderId];
        }
        return null;
    }

    /// <summary> 获取招募武将列表 </summary>
    public List<RecruitGeneralInfoMessageVo> GetRecruitGeneralInfoList()
    {
        // Returns a new list, so callers can change it without touching the cache. Its order
        // follows dictionary enumeration.
        List<RecruitGeneralInfoMessageVo> tempList = new List<RecruitGeneralInfoMessageVo>();
        foreach (var vo in dicLeaderId_RecruitGeneralInfo.Values)
        {
            tempList.Add(vo);
        }
        return tempList;
    }

    private RecruitRenownInfoMessageVo recruitRenownInfoMessageVo;
    public Action updateRecruitRenownDelegate;

    public void UpdateRecruitRenownInfo(RecruitRenownInfoMessageVo receiveMessageVo)
    {
        if (receiveMessageVo == null)
        {
            return;
        }
        // Same merge pattern as the general records. The listener runs after both a merge and a
        // first store.
        if (recruitRenownInfoMessageVo != null)
        {
            recruitRenownInfoMessageVo.UpdateData(receiveMessageVo);
        }
        else
        {
            recruitRenownInfoMessageVo = receiveMessageVo;
        }
        if (updateRecruitRenownDelegate != null)
        {
            updateRecruitRenownDelegate();
        }
    }

    public RecruitRenownInfoMessageVo GetRecruitRenownInfo()
    {
        return recruitRenownInfoMessageVo;
    }

    /// <summary> 战局红点提示 </summary>
    public bool HasRedPoint()
    {
        // Checks tavern, banquet and renown in that order and stops at the first true.
        // HandbookData is asked only when all three recruit checks are false.
        bool hasTavernRedPoint= HasTavernRedPoint();
        if (hasTavernRedPoint)
        {
            return true;
        }
        bool hasBanquetRedPoint = HasBanquetRedPoint();
        if (hasBanquetRedPoint)
        {
            return true;
        }
        bool hasRenownRedPoint = HasRenownRedPoint();
        if (hasRenownRedPoint)
        {
            return true;
        }
        if (HandbookData.Ins.HasRedPoint())
        {
            return true;
        }
        return false;
    }

    /// <summary> 酒馆红点提示 </summary>
    public bool HasTavernRedPoint()
    {
        // True if any general with a tavern slot (indexArr[0] not -1) has costCoin above zero.
        foreach (var vo in dicLeaderId_RecruitGeneralInfo.Values)
        {
            int index = vo.indexArr[0];
            if (index == -1)
            {
                continue;
            }
            if (vo.costCoin > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> 乾清宫红点提示 </summary>
    public bool HasBanquetRedPoint()
    {
        // Same test as the tavern check, using the second slot index, indexArr[1].
        foreach (var vo in dicLeaderId_RecruitGeneralInfo.Values)
        {
            int index = vo.indexArr[1];
            if (index == -1)
            {
                continue;
            }
            if (vo.costCoin > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> 名望红点提示 </summary>
    public bool HasRenownRedPoint()
    {
        int fame = RoleData.Ins.GetCurRole().fame;
        // The config entry is looked up by the role's fame value. Without an entry the result is
        // false.
        ReputationConfigVo vo = ConfigManager.Ins.Get<ReputationConfigVo>(fame);
        if (vo != null)
        {
            int recruitGem = 0;
            int recruitMaterial = 0;
            int recruitStra = 0;

            RecruitRenownInfoMessageVo recruitRenown = RecruitData.Ins.GetRecruitRenownInfo();
            // With no renown info the three counts stay zero, so any positive amount in the config
            // gives true.
            if (recruitRenown != null)
            {
                recruitGem = recruitRenown.gem;
                recruitMaterial = recruitRenown.material;
                recruitStra = recruitRenown.stra;
            }

            // True if any config amount is greater than the matching count. For example, vo.gem 50
            // against recruitGem 30 leaves 20 > 0.
            int differenceGem = vo.gem - recruitGem;
            if (differenceGem > 0)
            {
                return true;
            }
            int differenceMaterial = vo.material - recruitMaterial;
            if (differenceMaterial > 0)
            {
                return true;
            }
            int differenceStra = vo.strategics - recruitStra;
            if (differenceStra > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> 发送获得武将招募信息 </summary>
    public void SendGeneralGetRecruits()
    {
        // Each Send method builds a fresh request object and hands it to NetManager.SendSocket.
        // None of them changes the cache; it changes only through the Update methods.
        GetGeneralRecruitInfosSendVo sendVo = new GetGeneralRecruitInfosSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary> 发送武将招募 </summary>
    public void SendGeneralRecruit(int type)
    {
        GeneralRecruitSendVo sendVo = new GeneralRecruitSendVo();
        sendVo.type = type;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary> 铜钱招募（易容） </summary>
    public void SendGeneralCoinRecruit(int leaderId)
    {
        GeneralCoinRecruitSendVo sendVo = new GeneralCoinRecruitSendVo();
        sendVo.leaderId = leaderId;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary> 礼品招募 </summary>
    public void SendGeneralGiftRecruit(int leaderId)
    {
        GeneralGiftRecruitSendVo sendVo = new GeneralGiftRecruitSendVo();
        sendVo.leaderId = leaderId;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary> 发送武将招募解除槽位 </summary>
    public void SendGeneralRelieveColumn(int index, int type)
    {
        GeneralRelieveColumnSendVo sendVo = new GeneralRelieveColumnSendVo();
        sendVo.index = index;
        sendVo.type = type;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary> 发送橙将卡槽招募 </summary>
    public void SendGeneralSeniorRecruit(int generalType, int index)
    {
        GeneralSeniorRecruitSendVo sendVo = new GeneralSeniorRecruitSendVo();
        sendVo.generalType = generalType;
        sendVo.index = index;
        NetManager.Ins.SendSocket(sendVo);
    }
}
