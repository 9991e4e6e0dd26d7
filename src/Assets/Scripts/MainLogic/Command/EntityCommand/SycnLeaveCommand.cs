/// <summary>
/// Removes a synced creature: a retreat state clears it and any other state kills it. A disposed
/// command only logs.
/// </summary>
public class SycnLeaveCommand : SycnSpriteCommand
{
	public override void Execute()
	{
		if (IsDispose)
		{
			if (vo != null)
			{
				LogUtil.LogWarning("SycnLeaveCommand IsDispose !!!uId:" + vo.id);
			}			
			return;
		}
		if (vo.GetSpriteState == ESpriteState.retreat)
		{
			c.DoClear();
		}
		else
		{
			c.DoDead();
		}
	}
}
