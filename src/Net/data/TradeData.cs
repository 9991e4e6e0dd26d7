/*
 * Keeps a per-city trade record and the player's own trade queue. Push receivers call
 * UpdateTradeVo(cityId, bool) when a city becomes tradable or stops being so, and
 * UpdateTradeVo(cityId, TradeState) when its trade state changes; UpdateTradeQueue replaces the
 * queue. Each change is announced through one of three delegates. While any entry is in
 * IsTradeState, newly tradable cities are added gray; once none is, gray entries go back to
 * CanTradeState. City id 0 is the "no city" value throughout.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One city's trade record: its state, the latest can-trade flag, and a countdown end set when
/// trading starts.
/// </summary>
public class TradeVo
{
	public int townId;
	public TradeState tradeState;
	public bool isCanTrade;
	/// <summary>
	/// Set only when the state becomes IsTradeState and the config row exists; otherwise it keeps
	/// its prior value, the DateTime default for a new entry.
	/// </summary>
	public DateTime countDownEndTime;

	public TradeVo(int id, TradeState state, bool isCan)
	{
		townId = id;
		tradeState = state;
		isCanTrade = isCan;
	}

	public void UpdateInfo()
	{

	}
}

/// <summary>
/// 通商数据
/// </summary>
public class TradeData : BaseData
{
    /// <summary>
    /// Starts as an empty message, so readers see defaults before the first push arrives.
    /// </summary>
    public TradeQueueMessageVo myTradeQueueMessageVo = new TradeQueueMessageVo();       //自己的通商队伍信息
    /// <summary>
    /// Holds only cities that are tradable or trading; entries are removed when trade is lost or
    /// the state becomes NoTradeState.
    /// </summary>
    public Dictionary<int, TradeVo> dicTradeVo = new Dictionary<int, TradeVo>();         //每个城池的通商key：城池ID
    public Action<int> updateTownTradeDelegate;                                              //更新某个城池通商状态
	public Action<int> RemoveTownTradeDelegate;                                              //移除某个城池通商状态
    public Action updateTradeQueueDelegate;                                                  //更新自己通商队列状态

    public static TradeData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<TradeData>();
        }
    }
	
	/// <summary>
	/// Drops all subscribers as well as data, so UI code must subscribe again after a reset.
	/// </summary>
	public override void Reset()
    {
        dicTradeVo.Clear();
        myTradeQueueMessageVo = new TradeQueueMessageVo();
        updateTownTradeDelegate = null;
        RemoveTownTradeDelegate = null;
        updateTradeQueueDelegate = null;
    }

    /// <summary>
    /// 发送开始通商协议
    /// </summary>
    public void SendStartTradeReq()
    {
        StartTradeReqSendVo sendVo = new StartTradeReqSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// 发送接受通商协议
    /// </summary>
    /// <param name="cityid">城池ID</param>
    public void SendReceiveTradeReq(int cityid)
    {
        ReceiveTradeReqSendVo sendVo = new ReceiveTradeReqSendVo();
        sendVo.cityid = cityid;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// 初始化通商信息
    /// </summary>
    public void UpdateTradeVo(List<int> cityIdList)
    {
        // Marks each listed city as tradable; the update delegate fires once per city that ends up
        // with an entry.
        for (int i = 0; i < cityIdList.Count; i++)
        {
            UpdateTradeVo(cityIdList[i], true);
        }
    }

    /// <summary>
    /// 更新城池的通商状态
    /// </summary>
    public TradeVo UpdateTradeVo(int cityId, bool isCanTrade)
    {
        // 0 is rejected because GetTradeingStateCityID uses 0 to mean "no city".
        if (cityId == 0)
        {
            return null;
        }

        int townId = cityId;

        //如果该城已经能通商  //如果该城已经能找我通商  且不是正在通商状态
        if (dicTradeVo.ContainsKey(townId))
        {
			// Written before the IsTradeState check, so an entry that is trading still records the
			// new flag.
			dicTradeVo[townId].isCanTrade = isCanTrade;
            if (dicTradeVo[townId].tradeState != TradeState.IsTradeState)
			{
				if (isCanTrade)
				{
                    //FUN_309通商引导结束之后 才显示通商
                    if (GetTradeingStateCityID() != 0)
                    {
                        dicTradeVo[townId].tradeState = TradeState.GrayState;
                    }
                    else if (GuideMgr.Ins.IsGuideComplete())
                    {
                        dicTradeVo[townId].tradeState = TradeState.CanTradeState;
                    }
                    else
                    {
                        dicTradeVo[townId].tradeState = TradeState.NoTradeState;
                    }
				}
				else
				{
					// Trade lost while not trading: the entry is removed and only the remove
					// delegate fires; the update delegate does not.
					dicTradeVo.Remove(townId);
					if (RemoveTownTradeDelegate != null)
					{
						RemoveTownTradeDelegate(townId);
					}
					return null;
				}
			}
			else
			{
				// A trading entry keeps its state, and no delegate fires.
				LogUtil.Log_chq("正在通商中....");
				return null;
			}
        }
        //如果该城池没有通商信息
        else
        {
			//图标会显示，点击提示不会显示出去
            if (isCanTrade)
            {
                //如果正在通商判断此图标是否灰状态
                if (GetTradeingStateCityID() != 0)
                {
                    // Example: city 7 trading, city 12 arrives with true and no entry, so city 12
                    // is added as GrayState. Once city 7 leaves IsTradeState, UpdateTradeVo(int,
                    // TradeState) turns it into CanTradeState.
                    TradeVo tradeVo = new TradeVo(townId, TradeState.GrayState, isCanTrade);
                    dicTradeVo.Add(townId, tradeVo);
                }
                else
                {
                    //FUN_309通商引导结束之后 才显示通商
                    if (GuideMgr.Ins.IsGuideComplete())
                    {
                        TradeVo tradeVo = new TradeVo(townId, TradeState.CanTradeState, isCanTrade);
                        dicTradeVo.Add(townId, tradeVo);
                    }
                    else 
                    {
                        // Before the guide is complete, the city still gets an entry, but in
                        // NoTradeState.
                        TradeVo tradeVo = new TradeVo(townId, TradeState.NoTradeState, isCanTrade);
                        dicTradeVo.Add(townId, tradeVo);
                    }
                }
            }
            else//  不能通商
            {
                // A city with no entry and no trade right is ignored, and no delegate fires.
                return null;
            }
        }

        //抛出更新事件
        if (updateTownTradeDelegate != null)
        {
            updateTownTradeDelegate(townId);
        }
		// Reached only when an entry was created or kept, so the lookup cannot miss here.
		return dicTradeVo[townId];
    }

	
	/// <summary>
	/// Sets a known city's state and applies side effects; an unknown city is only logged.
	/// </summary>
	public void UpdateTradeVo(int cityId,TradeState state)
	{
		if (cityId == 0)
		{
			return;
		}
		
		if (dicTradeVo.ContainsKey(cityId))
		{
			// The state is assigned before the gray-restore check so that GetTradeingStateCityID
			// sees it.
			dicTradeVo[cityId].tradeState = state;
            //通商结束: 通商中置灰的城池恢复可通商
            if (state != TradeState.IsTradeState && GetTradeingStateCityID() == 0)
            {
                foreach (TradeVo vo in dicTradeVo.Values)
                {
                    if (vo.tradeState == TradeState.GrayState)
                    {
                        vo.tradeState = TradeState.CanTradeState;
                    }
                }
            }
            
            if (state == TradeState.IsTradeState)
            {

                CurConfigConfigVo curConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(2303);
                if (curConfigConfigVo != null)
                {
                    int seconds = GameUtil.IntParse(curConfigConfigVo.parameter);
                    // The countdown ends at server time plus the parsed seconds from the config
                    // row's parameter; a missing row leaves countDownEndTime unchanged.
                    dicTradeVo[cityId].countDownEndTime = Game.Ins.serverTime.AddSeconds(seconds);
                }
            }
			else if (state == TradeState.NoTradeState)
			{
				// When a remove delegate exists it is called and the method returns, so the update
				// delegate is skipped; without one, the update delegate still fires for the
				// removed id.
				dicTradeVo.Remove(cityId);
				if (RemoveTownTradeDelegate != null)
				{
					RemoveTownTradeDelegate(cityId);
					return;
				}
			}
			if (updateTownTradeDelegate != null)
			{
				updateTownTradeDelegate(cityId);
			}
		}
		else
		{
			LogUtil.Log_chq("没有此城池的通商ID");
		}
	}
	/// <summary>
	/// 返回 每个城池的通商状态 
	/// </summary>
	/// <returns>The trade vo list.</returns>
	public List<TradeVo> GetTradeVoList()
	{
		// Returns a new list, so callers can reorder or trim it freely; the TradeVo objects are
		// the same ones held in the dictionary.
		List<TradeVo> list = new List<TradeVo>();
		foreach (TradeVo vo in dicTradeVo.Values)
		{
			list.Add(vo);
		}
		return list;
	}
    /// <summary>
    /// 获取某个城池的通商信息
    /// </summary>
    /// <returns></returns>
    public TradeVo GetTownTrade(int townID)
    {
        if (dicTradeVo.ContainsKey(townID))
        {
            return dicTradeVo[townID];
        }
        // An unknown town id is logged and gives null, so callers must check the result.
        LogUtil.Log_sl("GetTownTrade Error : " + townID);
        return null;
    }

    /// <summary>
    /// 如果有正在通商范围的ID
    /// </summary>
    /// <returns>正在通商城池的ID  =0 表示没有</returns>
    public int GetTradeingStateCityID()
    {
        // Returns the first IsTradeState entry in dictionary order, or 0 when none is trading.
        foreach (TradeVo tradeVo in dicTradeVo.Values)
        {
            if (tradeVo.tradeState == TradeState.IsTradeState)
            {
                return tradeVo.townId;
            }
        }

        return 0;
    }

    /// <summary>
    /// 更新自己的通商队列信息
    /// </summary>
    /// <param name="tradeQueue">通商队伍数据</param>
    public void UpdateTradeQueue(TradeQueueMessageVo tradeQueue)
    {
        // A null queue is ignored, and the previous queue and listeners stay as they were.
        if (tradeQueue == null)
        {
            return;
        }
        // The pushed object replaces the stored one wholesale, with no field merge.
        myTradeQueueMessageVo = tradeQueue;
        

        if (updateTradeQueueDelegate != null)
        {
            updateTradeQueueDelegate();
        }
    }
}
