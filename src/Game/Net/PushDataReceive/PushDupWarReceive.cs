/// <summary>
/// Merges a pushed unlock update into the shared message object, then reselects the stage on one
/// war line. The lines are checked in the order 1, 2, 3, and only the first whose field
/// ContainFieldInfo reports is refreshed.
/// </summary>
public class PushDupWarReceive : BaseReceive
{
	public PushDupWarReceive()
	{
	}

	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
		PushDupWarMessageVo pushDupWarMessageVo = baseMessageVo as PushDupWarMessageVo;
		DupWarInfoMessageVo dupWarInfoMessageVo = pushDupWarMessageVo.dupwar;
		// The merge must run before UpdateInfo, because UpdateInfo reads the ids from this shared
		// object.
		ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo.UpdateData(dupWarInfoMessageVo);
		if (dupWarInfoMessageVo != null)
		{
			if (dupWarInfoMessageVo.ContainFieldInfo("lastUnlockMainTaskId1"))
			{
				ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.UpdateInfo(WarLevelType.WarLine1);
			}
			else if (dupWarInfoMessageVo.ContainFieldInfo("lastUnlockMainTaskId2"))
			{
				ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.UpdateInfo(WarLevelType.WarLine2);
			}
			else if (dupWarInfoMessageVo.ContainFieldInfo("lastUnlockMainTaskId3"))
			{
				ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo.UpdateInfo(WarLevelType.WarLine3);
			}
		}
	}
}
