using UnityEngine;

public class MonthCardRewardRespReceive : BaseReceive {
	
	public MonthCardRewardRespReceive() : base(){}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo) {
		MonthCardRewardRespMessageVo monthCardPushMessageVo = baseMessageVo as MonthCardRewardRespMessageVo;
		MonthCardData.Ins.UpdateMonthCard(monthCardPushMessageVo.card);
		ResourceData.Ins.UpdateResource(monthCardPushMessageVo.resource);
		foreach (var item in monthCardPushMessageVo.items) { 
			MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f);
		}
	}
}
