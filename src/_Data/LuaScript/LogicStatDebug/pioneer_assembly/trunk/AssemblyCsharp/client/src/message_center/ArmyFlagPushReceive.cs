/*
 * Applies a pushed flag update to FlagData. It shows the gain popup when the stored flag is
 * missing or not yet open, or when its flagId is 701. It then updates the global properties and,
 * when a role is included, the role before refreshing the changed flag.
 */
using UnityEngine;

public class ArmyFlagPushReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		ArmyFlagPushMessageVo armyFlagPushMessageVo = baseMessageVo as ArmyFlagPushMessageVo;
		if (armyFlagPushMessageVo.flag != null)
		{
			// The type is the config id divided by 10000, for example 70103 gives 7.
			int type = armyFlagPushMessageVo.flag.flagConfigId / 10000;
			FlagVo flagVo = FlagData.Ins.GetFlagVo(type);
			if (flagVo != null && flagVo.messageVo != null && flagVo.messageVo.isOpen)
			{
				if (flagVo.flagId == 701)
				{
					FlagData.Ins.UpdateArmyFlag(armyFlagPushMessageVo.flag);
					MediatorManager.Ins.GetBaseMediator<FlagGainMediator>().ShowUI(armyFlagPushMessageVo.flag.flagConfigId);
				}
				else
				{
					FlagData.Ins.UpdateArmyFlag(armyFlagPushMessageVo.flag);
				}
			}
			else
			{
				FlagData.Ins.UpdateArmyFlag(armyFlagPushMessageVo.flag);
				MediatorManager.Ins.GetBaseMediator<FlagGainMediator>().ShowUI(armyFlagPushMessageVo.flag.flagConfigId);
			}
		}
		if (armyFlagPushMessageVo.props != null)
		{
			StrategicsData.Ins.UpdateGlobalProperty(armyFlagPushMessageVo.props);
		}
		if (armyFlagPushMessageVo.role != null)
		{
			RoleData.Ins.UpdateCurRole(armyFlagPushMessageVo.role);
			FlagData.Ins.RefreshChangeArmyFlag();
		}
	}
}
