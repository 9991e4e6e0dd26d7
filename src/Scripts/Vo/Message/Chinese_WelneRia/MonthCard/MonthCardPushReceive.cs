/*
 * Hands a pushed month card to MonthCardData.UpdateMonthCard, which merges it and notifies the
 * open window.
 */
using UnityEngine;

public class MonthCardPushReceive : BaseReceive {
	
	public MonthCardPushReceive() : base(){}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo) {
		MonthCardPushMessageVo monthCardPushMessageVo = baseMessageVo as MonthCardPushMessageVo;
		MonthCardData.Ins.UpdateMonthCard(monthCardPushMessageVo.card);
	}
}
