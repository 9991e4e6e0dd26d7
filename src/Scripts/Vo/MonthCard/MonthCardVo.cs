/*
 * Joins a card id with its latest server message and its config record. UpdateInfo refreshes the
 * main menu's month card red point after each data update.
 */
using UnityEngine;

public class MonthCardVo {
	public int monthCardId; // 等于rechargeId;
	public MonthCardMessageVo messageVo;
	public MonthCardConfigVo configVo;
	public MonthCardVo(int id, MonthCardMessageVo monthCardMessageVo) {
		monthCardId = id;
		messageVo = monthCardMessageVo;
		configVo =  ConfigManager.Ins.Get<MonthCardConfigVo>(id);
	}

	public void UpdateInfo() {
		MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshMonthCardRedPointShow(); // 刷新主界面充值按钮上的红点
	}
}
