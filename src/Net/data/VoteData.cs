/*
 * Tracks each city's march-vote state from server vote lists. The list form of UpdateVote removes,
 * updates or adds entries, then recomputes one shared isCanVote flag and fires UpdateVoteDelegate.
 * The single-message form only updates or adds an entry; it fires no delegate and leaves isCanVote
 * as it was. SendAtkCityTaskVote sends a vote for a city, and Reset clears entries and drops both
 * subscribers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Pairs a city id with its latest vote message and this client's can-vote flag.
/// </summary>
public class VoteVo
{
	public int townId;
	public AtkCityVoteInfoMessageVo messageVo;
	/// <summary>
	/// Starts true, so an entry added by the single-message UpdateVote allows voting until the list
	/// form recomputes the flag.
	/// </summary>
	public bool isCanVote = true;
	public VoteVo(int id, AtkCityVoteInfoMessageVo atkCityVoteInfoMessageVo)
	{
		townId = id;
		messageVo = atkCityVoteInfoMessageVo;
	}

	public void UpdateInfo()
	{

	}
}
public class VoteData : BaseData
{
    public Action UpdateVoteDelegate;
    /// <summary>
    /// Called with the city id of each removed entry.
    /// </summary>
    public Action<int> UpdateRemoveVoteDeleagate;
	public Dictionary<int, VoteVo> dicAtkCityVote_Vo = new Dictionary<int, VoteVo>();

    public static VoteData Ins
    {
        get { return DataManager.Ins.GetBaseData<VoteData>(); }
    }

    public override void Reset()
    {
        UpdateVoteDelegate = null;
        UpdateRemoveVoteDeleagate = null;
		dicAtkCityVote_Vo.Clear();
    }


    /// <summary>
    /// 发送进军投票协议
    /// </summary>
    public void SendAtkCityTaskVote(int cityId)
    {
        AtkCityTaskVoteSendVo sendVo = new AtkCityTaskVoteSendVo();
        sendVo.cityId = cityId;
        NetManager.Ins.SendSocket(sendVo);
    }
	/// <summary>
	/// 更新所有城池的投票信息
	/// </summary>
	/// <param name="messageList">Message list.</param>
	public void UpdateVote(List<AtkCityVoteInfoMessageVo> messageList)
	{
        // Stays true unless some stored entry shows voteCount above zero.
        bool isCanVote = true;
		foreach (var item in messageList)
		{
			// operate 1 removes the city's entry; a city with no entry is skipped, and no delegate
			// fires for it.
			if (item.operate == 1)
			{
				int cityId = item.city;
				if (dicAtkCityVote_Vo.ContainsKey(cityId))
				{
					dicAtkCityVote_Vo.Remove(cityId);
                    if (UpdateRemoveVoteDeleagate != null)
                    {
                        UpdateRemoveVoteDeleagate(cityId);
                    }
				}
			}
			else
			{
				int cityId = item.city;
				if (dicAtkCityVote_Vo.ContainsKey(cityId))
				{
					if (dicAtkCityVote_Vo[cityId].messageVo != null)
					{
						// An existing message object gets the new data through UpdateData rather
						// than being replaced, so references to it stay valid.
						dicAtkCityVote_Vo[cityId].messageVo.UpdateData(item);
					}
					else
					{
						dicAtkCityVote_Vo[cityId].messageVo = item;
					}
				}
				else
				{
					VoteVo vo = new VoteVo(cityId, item);
					dicAtkCityVote_Vo.Add(cityId, vo);
				}
				dicAtkCityVote_Vo[cityId].UpdateInfo();
			}
		}
        // Scans all stored entries, not only this batch. Example: entry A has voteCount 0 and
        // entry B has voteCount 1, so the flag becomes false.
        foreach (var item in dicAtkCityVote_Vo.Values)
        {
            if (item.messageVo.voteCount > 0)
            {
                isCanVote = false;
                break;
            }
        }

        // Every entry gets the same flag; with an empty dictionary nothing is set, but the
        // delegate below still fires.
        foreach (var item in dicAtkCityVote_Vo.Values)
        {
            item.isCanVote = isCanVote;
        }
	
		if (UpdateVoteDelegate != null)
		{
            UpdateVoteDelegate();
		}
	}

    /// <summary>
    /// 更新一次投票信息
    /// </summary>
    public VoteVo UpdateVote(AtkCityVoteInfoMessageVo messageVo)
    {
        // A null message is ignored and gives null.
        if (messageVo == null)
        {
            return null;
        }

        int cityId = messageVo.city;

        if (dicAtkCityVote_Vo.ContainsKey(cityId))
        {
            if (dicAtkCityVote_Vo[cityId].messageVo != null)
            {
                dicAtkCityVote_Vo[cityId].messageVo.UpdateData(messageVo);
            }
            else
            {
                dicAtkCityVote_Vo[cityId].messageVo = messageVo;
            }
        }
        else
        {
            VoteVo vo = new VoteVo(cityId, messageVo);
            dicAtkCityVote_Vo.Add(cityId, vo);
        }
        // Returns the stored VoteVo, whether it was new or updated.
        return dicAtkCityVote_Vo[cityId];
    }
}
