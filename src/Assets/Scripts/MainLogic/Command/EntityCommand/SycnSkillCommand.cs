/// <summary>
/// Queued skill sync that builds its attack at Init and is ready once its attacker exists.
/// </summary>
public class SycnSkillCommand : EntityCommand
{
	protected Attack at;
	protected Creature c;
	
	protected SkillAttackMessageVo vo;
	/// <summary>
	/// 是否已经注销 
	/// </summary>
	public bool IsDispose;
	/// <summary>
	/// 尝试次数统计
	/// </summary>
	protected int num;

	public void Init(SkillAttackMessageVo vo)
	{
		this.vo = vo;		
		at = Battlefield.Ins.CreateAt(vo);
		at.lid = vo.attackId;
	}

	public override bool CanExecute()
	{
		// On the fourth check it gives up, marking itself disposed and reporting ready, so the
		// queue executes it and drops it.
		if (++num > 3)
		{
			IsDispose = true;
			return true;
		}
		c = Battlefield.Ins.GetCreatureByUid(vo.attacker);
		if (c == null)
		{
			return false;
		}
		return true;
	}
}
