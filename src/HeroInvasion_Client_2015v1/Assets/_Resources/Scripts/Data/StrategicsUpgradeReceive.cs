/*
 * Applies an upgrade reply. It updates resources, then compares the new strategics id with the
 * stored one to detect a level-up, and stores the new entry. It plays the result on the strategics
 * detail view, then updates global properties and recalculates team fighting.
 */
using UnityEngine;

public class StrategicsUpgradeReceive : BaseReceive
{

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		StrategicsUpgradeMessageVo strategicsUpgradeMessageVo = baseMessageVo as StrategicsUpgradeMessageVo;
		ResourceData.Ins.UpdateResource(strategicsUpgradeMessageVo.resource);
		bool isLevelUp = false;
		if (strategicsUpgradeMessageVo.strategics != null) {
			// Read before UpdateStrategics replaces the entry; a reply id above the stored config
			// id counts as a level-up, e.g. stored 5003 and reply 5004 gives isLevelUp true.
			StrategicsVo oldStrategicsVo = StrategicsData.Ins.GetStrategics(strategicsUpgradeMessageVo.strategics.type);
			if (strategicsUpgradeMessageVo.strategics.strategicsId > oldStrategicsVo.configVo.id) {
				isLevelUp = true;
			}
		}
		StrategicsData.Ins.UpdateStrategics(strategicsUpgradeMessageVo.strategics);
		StrategicsMediator strategicsMediator = MediatorManager.Ins.GetBaseMediator<StrategicsMediator>();
		if (strategicsMediator.strategicsDetailsView != null) {
			if (strategicsUpgradeMessageVo.strategics != null) {
				strategicsMediator.strategicsDetailsView.UpgradeResult(strategicsUpgradeMessageVo.strategics.type, strategicsUpgradeMessageVo.eventId, isLevelUp);
			}
		}else {
			LogUtil.LogError_sys("兵法详情对象strategicsDetailsView为空： " + strategicsMediator.strategicsDetailsView);
		}
		StrategicsData.Ins.UpdateGlobalProperty(strategicsUpgradeMessageVo.strategicsProps);
		GeneralData.Ins.UpdateTeamFighting(true);
	}
}
