/*
 * Handles a successful guide-operation reply by switching on its type. Types 1 and 2 enter the
 * battle scene, 3 reports the dispatched general type to the battle mediator, and 4 plays a sound.
 * Type 6 grants resources, opens an item tip per item and an optional new-general window; other
 * types do nothing.
 */
using UnityEngine;






public class GuideOptReceive : BaseReceive {

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo) {
		GuideOptMessageVo vo = baseMessageVo as GuideOptMessageVo;
		switch (vo.type)
		{
			case 1:
			case 2:
				BattleMgr.Ins.EnterBattle(vo.sceneId);
				break;
			case 3:
				MediatorManager.Ins.GetBaseMediator<BattleMediator>().PlayerDispatchSuccess(vo.generalType);
				break;
			case 4:
				SoundManager.Ins.sePlayer.PlaySE("ui_xiangyingzhanfa");
				break;
			case 6:
				ResourceData.Ins.UpdateResource(vo.resource);
				foreach(var item in vo.items) {
					MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0, -200);
				}
				if(vo.general != null) {
					GeneralData.Ins.UpdateGeneral(vo.general, true);
					MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(vo.general.type);
					MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
				}
				// When the current guide step has rewardType 1 and a battle is active, the battle
				// result window is also closed.
				if(GuideMgr.Ins.CurGuideConfigVo.rewardType == 1 && MediatorManager.Ins.isBattle) {
					MediatorManager.Ins.GetBaseMediator<InstanceBattleResultMediator>().Close(null);
				}
				break;
			default:
				break;
		}
	}
}
