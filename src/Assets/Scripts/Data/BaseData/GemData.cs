/*
 * Keeps a client-side table of gems keyed by gem id: Init creates one GemVo per configured gem,
 * and server updates then fill or merge each entry's message part. Every applied update calls the
 * entry's UpdateInfo and then reports the gem id through updateGemDelegate. Queries return a
 * single gem, a fresh list of all gems, or flags worked out from the stored message data.
 * SendUpgradeGem sends the upgrade request, and UpgradeGemReceive routes the reply to
 * GemMediator.GemLvUpResult. Reset empties the table and drops every listener, so Init must run
 * again before lookups find configured gems.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Config;

public class GemData : BaseData
{
    /// <summary>
    /// Gem id to its GemVo, with one entry per id. Ids come from config at Init or from server
    /// updates.
    /// </summary>
    private Dictionary<int, GemVo> dicGemId_Vo = new Dictionary<int, GemVo>();

    public static GemData Ins
    {
        get { return DataManager.Ins.GetBaseData<GemData>(); }
    }

    public Action<int> updateGemDelegate;

    public override void Init()
    {
        foreach (GemConfigVo temp in ConfigManager.Ins.GetList<GemConfigVo>())
        {
            AddGem(temp.id);
        }
    }

    public override void Reset()
    {
        dicGemId_Vo.Clear();
        updateGemDelegate = null;
    }

    /// <summary>
    /// 通过小表数据初始化物品数据
    /// </summary>
    /// <param name="gemId"></param>
    /// <returns></returns>
    private GemVo AddGem(int gemId)
    {
        // A duplicate id returns the existing entry instead of replacing it, so a second Init
        // keeps any message data already attached.
        if (!dicGemId_Vo.ContainsKey(gemId))
        {
            GemVo gemVo = new GemVo(gemId, null);
            dicGemId_Vo.Add(gemId, gemVo);
        } 
        return dicGemId_Vo[gemId];
    }

    /// <summary>
    /// 更新宝石数据list
    /// </summary>
    /// <param name="gemList"></param>
    public void UpdateGem(List<GemMessageVo> gemList)
    {
        foreach (var gemMessageVo in gemList)
        {
            UpdateGem(gemMessageVo);
        }
    }

    /// <summary>
    /// 更新宝石数据
    /// </summary>
    /// <param name="gemMessageVo"></param>
    public GemVo UpdateGem(GemMessageVo gemMessageVo)
    {
        if (gemMessageVo == null)
        {
            return null;
        }
        int gemId = gemMessageVo.gemid;
        // A known id keeps its GemVo object. Its message is merged through UpdateData when one
        // exists; otherwise the incoming message is stored as it is.
        if (dicGemId_Vo.ContainsKey(gemId))
        {
            if (dicGemId_Vo[gemId].messageVo != null)
            {
                dicGemId_Vo[gemId].messageVo.UpdateData(gemMessageVo);
            }
            else
            {
                dicGemId_Vo[gemId].messageVo = gemMessageVo;
            }
            
        }
        else
        {
            // Ids that were not in config at Init still get an entry here.
            GemVo gemVo = new GemVo(gemId, gemMessageVo);
            dicGemId_Vo.Add(gemId, gemVo);
        }

        dicGemId_Vo[gemId].UpdateInfo();
        // Listeners run only after the entry is stored and refreshed, so they read the new data.
        if (updateGemDelegate != null)
        {
            updateGemDelegate(gemId);
        }
        return dicGemId_Vo[gemId];
    }

    /// <summary>
    /// 通过宝石ID获取宝石数据
    /// </summary>
    /// <param name="gemId"></param>
    /// <returns></returns>
    public GemVo GetGem(int gemId)
    {
        // An unknown id is logged and returns null, so callers must check the result.
        if (dicGemId_Vo.ContainsKey(gemId))
        {
            return dicGemId_Vo[gemId];
        }
        LogUtil.Log_sl("GetGem Error : " + gemId);
        return null;
    }

    /// <summary>
    /// Copies the values into a new list, so callers can change the list without touching the
    /// table. The order follows the dictionary.
    /// </summary>
    public List<GemVo> GetGemList()
    {
        List<GemVo> gemList = new List<GemVo>();
        foreach (GemVo gemVo in dicGemId_Vo.Values)
        {
            gemList.Add(gemVo);
        }
        return gemList;
    }
    
    /// <summary>
    /// 是否有可合成宝石
    /// </summary>
    /// <returns></returns>
    public bool HasRedPoint()
    {
        // The count check runs only while GemMediator's isNoOpen is true. Any gem whose message
        // reports 50 or more then makes this true.
        if (MediatorManager.Ins.GetBaseMediator<GemMediator>().isNoOpen)
        {
            foreach (var gemVo in dicGemId_Vo.Values)
            {
                if (gemVo.messageVo != null && gemVo.messageVo.gemcount >= 50)
                {
                    return true;
                }    
            }
        }
        return false;
    }

    /// <summary>
    /// 合成宝石
    /// </summary>
    /// <param name="gemId"></param>
    /// <param name="operation"></param>
    public void SendUpgradeGem(int gemId, GemUpLevelType operation)
    {
        UpgradeGemSendVo upgradeGemSendVo = new UpgradeGemSendVo();
        upgradeGemSendVo.gemId = gemId;
        upgradeGemSendVo.operation = (int)operation;
        NetManager.Ins.SendSocket(upgradeGemSendVo);
    }
    
    
    
    public bool IsHadGem()
    {
        // True as soon as any gem has message data, whatever its count, even zero.
        foreach (var gemVo in dicGemId_Vo.Values)
        {
            if (gemVo.messageVo != null )
            {
                return true;
            }    
        }
        return false;
    }

}
