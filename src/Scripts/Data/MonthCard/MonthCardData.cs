/*
 * A client store of month card state, keyed by card id. Init seeds placeholder entries for ids 1
 * and 2, with stats -1, so that the window has rows before any server data arrives.
 * UpdateMonthCard merges each server message into this store and then refreshes the menu red point
 * through MonthCardVo.UpdateInfo. It then invokes updateMonthCardDelegate with the card id;
 * MonthCardMediator adds itself to this delegate. Reset clears both the delegate and the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonthCardData : BaseData {
	public static MonthCardData Ins { get{ return DataManager.Ins.GetBaseData<MonthCardData>();} }
	/// <summary>
	/// A multicast delegate. Reset sets it to null, which drops every subscriber.
	/// </summary>
	public System.Action<int> updateMonthCardDelegate;//刷新月卡UI委托
	private Dictionary<int, MonthCardVo> dicMonthCardType_Vo = new Dictionary<int, MonthCardVo>(); // key:monthCardId value:MonthCardVo

	public override void Reset() {
		updateMonthCardDelegate = null;
		dicMonthCardType_Vo.Clear();
	}

	public override void Init() {
		base.Init();

		#region 创建临时月卡数据
		// The ContainsKey guards keep a repeated Init from throwing on a duplicate Add and from
		// overwriting real server data.
		if (!dicMonthCardType_Vo.ContainsKey(1)) {
			MonthCardMessageVo foreverCardMessageVo = new MonthCardMessageVo();
			foreverCardMessageVo.InitInfo(1);
			MonthCardVo foreverVo = new MonthCardVo(foreverCardMessageVo.cardid, foreverCardMessageVo);
			dicMonthCardType_Vo.Add(foreverVo.monthCardId, foreverVo);
		}
		if (!dicMonthCardType_Vo.ContainsKey(2)) {
			MonthCardMessageVo cycleCardMessageVo = new MonthCardMessageVo();
			cycleCardMessageVo.InitInfo(2);
			MonthCardVo cycleVo = new MonthCardVo(cycleCardMessageVo.cardid, cycleCardMessageVo);
			dicMonthCardType_Vo.Add(cycleVo.monthCardId, cycleVo);
		}
		#endregion
	}



	public void SendMonthCardRewardReq(int cardId) { 
		MonthCardRewardReqSendVo vo = new MonthCardRewardReqSendVo();
		vo.cardId = cardId; 
		NetManager.Ins.SendSocket(vo);
	}


	public void UpdateMonthCard(List<MonthCardMessageVo> monthCardList) {
		for (int i = 0; i < monthCardList.Count; i++) {
			UpdateMonthCard(monthCardList[i]);
		}
	}


	public MonthCardVo UpdateMonthCard(MonthCardMessageVo monthCardMessageVo) {
		if (monthCardMessageVo == null) {
			return null;
		}
		int monthCardId = monthCardMessageVo.cardid;
		if (dicMonthCardType_Vo.ContainsKey(monthCardId)) {
			// An existing message is updated in place through UpdateData, so any other holder of
			// that object sees the new values. A missing one is assigned directly.
			if (dicMonthCardType_Vo[monthCardId].messageVo != null) {
				dicMonthCardType_Vo[monthCardId].messageVo.UpdateData(monthCardMessageVo);
			}
			else {
				dicMonthCardType_Vo[monthCardId].messageVo = monthCardMessageVo;
			}
		}
		else {
			MonthCardVo monthCardVo = new MonthCardVo(monthCardId, monthCardMessageVo);
			dicMonthCardType_Vo.Add(monthCardId, monthCardVo);
		}
		// Runs for both new and existing entries, so every server update refreshes the red point
		// before the UI is notified.
		dicMonthCardType_Vo[monthCardId].UpdateInfo();
		if (updateMonthCardDelegate != null) {
			updateMonthCardDelegate(monthCardId);
		}
		return dicMonthCardType_Vo[monthCardId];
	}

	public MonthCardVo GetMonthCard(int cardId) {
		if (dicMonthCardType_Vo.ContainsKey(cardId)) {
			return dicMonthCardType_Vo[cardId];
		}
		else {
			// An unknown id is logged and returns null. Callers null-check the result.
			LogUtil.Log_sl("GetMonthCard Error : " + cardId);
			return null;
		}
	}

	/// <summary>
	/// Returns a new list on each call, so callers can change it without touching the dictionary.
	/// </summary>
	public List<MonthCardVo> GetMonthCardList() {
		List<MonthCardVo> list_monthCardVo = new List<MonthCardVo>();
		foreach (MonthCardVo vo in dicMonthCardType_Vo.Values) {
			list_monthCardVo.Add(vo);
		}
		return list_monthCardVo;
	}


	/// <summary>
	/// Returns the id of the first config whose Recharge equals rechargeId, or 0 if none matches.
	/// </summary>
	public int GetIdByRechargeId(int rechargeId) {
		int monthCardId = 0;
		List<MonthCardConfigVo> configVos = ConfigManager.Ins.GetList<MonthCardConfigVo>();
		for (int i = 0; i < configVos.Count; i++) { 
			if (configVos[i].Recharge == rechargeId) {
				monthCardId = configVos[i].id;
				break;
			}
		}
		return monthCardId;
	}
}
