/*
 * Applies a claim reply in order. Card state comes first, which refreshes the row and red point,
 * then resources, then one item tip per granted item.
 */
using UnityEngine;

public class MonthCardRewardRespReceive : BaseReceive {
	
	public MonthCardRewardRespReceive() : base(){}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo) {
		MonthCardRewardRespMessageVo monthCardRewardRespMessageVo = baseMessageVo as MonthCardRewardRespMessageVo;
		MonthCardData.Ins.UpdateMonthCard(monthCardRewardRespMessageVo.card);
		ResourceData.Ins.UpdateResource(monthCardRewardRespMessageVo.resource);
		foreach (var item in monthCardRewardRespMessageVo.items) { 
			MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f);
		}
	}
}
