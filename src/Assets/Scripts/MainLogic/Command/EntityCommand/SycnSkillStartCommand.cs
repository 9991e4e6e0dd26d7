/// <summary>
/// Starts the synced attack on its attacker only when it carries at least one hurt entry; a
/// disposed command only logs.
/// </summary>
public class SycnSkillStartCommand : SycnSkillCommand
{	
	public override void Execute()
	{
		if (IsDispose)
		{
			if (vo!= null)
			{
				LogUtil.LogWarning("SycnLeaveCommand IsDispose !!!skillid:" + vo.skillId);
			}
			return;
		}

		if (at.listHurtVo.Count > 0)
		{
			c.StartSkillAt(at);
		}
		else
		{
			//前端策划要求不用这个检查主动取消
		}

	}

}
