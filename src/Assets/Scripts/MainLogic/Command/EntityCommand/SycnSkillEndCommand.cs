/// <summary>
/// Ends the synced attack on its attacker, unless the command was disposed after failed retries.
/// </summary>
public class SycnSkillEndCommand : SycnSkillCommand
{
	public override void Execute()
	{
		if (IsDispose)
		{
			if (vo!=null)
			{
				LogUtil.LogWarning("SycnSkillEndCommand IsDispose !!!skillid:" + vo.skillId);
			}
			return;
		}

		c.EndSkillAt(at);
	}
}
