/*
 * Keeps the client-side table of attack-city rewards, keyed by reward id, and sends the two
 * related requests to the server. A summary update creates or refreshes an entry and then fires
 * UpdateAtkTownRewardDelegate. A detail update fills the rank and the lit row ids of an entry that
 * must already exist, removes the lit rows' placeholders from grayIdList, and then fires
 * UpdateAtkTownRewardDetailInfoDelegate. Reset drops both delegates along with the table, so
 * listeners must subscribe again afterwards.
 */
using System;
using System.Collections.Generic;

public class AtkTownRewardData : BaseData
{
    public Action<long> UpdateAtkTownRewardDelegate;
    /// <summary>
    /// Maps a reward id to its view object. Only the summary update adds entries; the detail update
    /// never does.
    /// </summary>
    public Dictionary<long, AtkTownRewardVo> dicAtkTownRewardType_Vo = new Dictionary<long, AtkTownRewardVo>();
    public Action<long> UpdateAtkTownRewardDetailInfoDelegate;

    public static AtkTownRewardData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<AtkTownRewardData>();
        }
    }

    public override void Reset()
    {
        UpdateAtkTownRewardDelegate = null;
        UpdateAtkTownRewardDetailInfoDelegate = null;
        dicAtkTownRewardType_Vo.Clear();
    }

    public void SendGetAtkCityAwardContentReq(long awardId)
    {
        GetAtkCityAwardContentReqSendVo sendVo = new GetAtkCityAwardContentReqSendVo();
        sendVo.awardId = awardId;
        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendReceiveAtkCityAwardReq(long awardId)
    {
        ReceiveAtkCityAwardReqSendVo sendVo = new ReceiveAtkCityAwardReqSendVo();
        sendVo.awardId = awardId;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// Applies the messages in list order. A repeated id ends up with the last message's data and
    /// fires the delegate once for each occurrence.
    /// </summary>
    public void UpdateAtkTownReward(List<AtkCityAwardInfoMessageVo> atkCityAwardInfoList)
    {
        foreach (var messageVo in atkCityAwardInfoList)
        {
            UpdateAtkTownReward(messageVo);
        }
    }

    public AtkTownRewardVo UpdateAtkTownReward(AtkCityAwardInfoMessageVo atkCityAwardInfoMessageVo)
    {
        if (atkCityAwardInfoMessageVo == null)
        {
            return null;
        }

        var id = atkCityAwardInfoMessageVo.id;
        if (dicAtkTownRewardType_Vo.ContainsKey(id))
        {
            // An existing message object is updated in place through UpdateData rather than
            // swapped, so code holding that object sees the new values.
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
            var vo = new AtkTownRewardVo(id, atkCityAwardInfoMessageVo);
            dicAtkTownRewardType_Vo.Add(id, vo);
        }

        if (UpdateAtkTownRewardDelegate != null)
        {
            UpdateAtkTownRewardDelegate(id);
        }
        // Returns the stored entry, not the argument. For a new id this is the AtkTownRewardVo
        // just built around the message.
        return dicAtkTownRewardType_Vo[id];
    }

    public void UpdateAtkTownReward(GetAtkCityAwardContentRespMessageVo messageVo)
    {
        if (messageVo == null)
        {
            return;
        }

        var id = messageVo.id;
        if (dicAtkTownRewardType_Vo.ContainsKey(id))
        {
            dicAtkTownRewardType_Vo[id].rankIndex = messageVo.rank;
            dicAtkTownRewardType_Vo[id].lightIdList = messageVo.csvIds;
            dicAtkTownRewardType_Vo[id].UpdateInfo();
            // Each lit row clears the placeholder for its type from grayIdList, where the
            // placeholder id is type * 100 + 1. For example, a lit row of type 3 removes 301. Rows
            // with no config, or with a type outside 1 to 7, remove nothing.
            for (int i = 0; i < messageVo.csvIds.Count; i++)
            {
                var config = ConfigManager.Ins.Get<AtkWallConfigVo>(messageVo.csvIds[i]);
                if (config != null)
                {
                    if (config.type == 1)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(101);
                    }
                    else if (config.type == 2)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(201);
                    }
                    else if (config.type == 3)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(301);
                    }
                    else if (config.type == 4)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(401);
                    }
                    else if (config.type == 5)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(501);
                    }
                    else if (config.type == 6)
                    {
                        dicAtkTownRewardType_Vo[id].grayIdList.Remove(601);
                    }
                    else if (config.type == 7)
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

        // Fires even when the id was unknown, so listeners must check the table themselves, as the
        // reward window does.
        if (UpdateAtkTownRewardDetailInfoDelegate != null)
        {
            UpdateAtkTownRewardDetailInfoDelegate(id);
        }
    }

    /// <summary>
    /// Returns a new list of the entries in the dictionary's enumeration order. Changing this list
    /// does not change the table.
    /// </summary>
    public List<AtkTownRewardVo> GetAtkTownList2()
    {
        List<AtkTownRewardVo> list = new List<AtkTownRewardVo>();
        foreach (AtkTownRewardVo vo in dicAtkTownRewardType_Vo.Values)
        {
            list.Add(vo);
        }

        return list;
    }
}
