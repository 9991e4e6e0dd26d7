/// <summary>
/// Base for creature sync commands; it is ready once a creature with the message id exists.
/// </summary>
public class SycnSpriteCommand : EntityCommand
{
	protected SpriteMessageVo vo;
	protected Creature c;

	/// <summary>
	/// 是否已经注销 
	/// </summary>
	public bool IsDispose;
	/// <summary>
	/// 尝试次数统计
	/// </summary>
	protected int num;

	public override bool CanExecute()
	{
		// After 30 failed lookups it marks itself disposed and returns true, so the queue drops
		// it.
		if (++num > 30)
		{
			IsDispose = true;
			return true;
		}
		c = Battlefield.Ins.GetCreatureByUid(vo.id);
		if (c == null)
		{
		    return false;
		}
		return true;
	}

	internal void Init(SpriteMessageVo vo)
	{
		this.vo = vo;
	}
}
