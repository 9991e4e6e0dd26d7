/*
 * Spawns each creature in the list that the battlefield does not already have, and logs a warning
 * instead of spawning twice for ids that already exist.
 */
using System.Collections.Generic;

public class SycnEnterCommand : EntityCommand
{	
	private List<SpriteMessageVo> list;
	
	internal void Init(List<SpriteMessageVo> list)
	{
		this.list = list;
	}

	public override void Execute()
	{
		for (int i = 0; i < list.Count; i++)
		{
			SpriteMessageVo svo = list[i];
			if (Battlefield.Ins.IsCreatureExist(svo.id) == false)
			{
				Battlefield.Ins.RefreshCreature(svo);
			}
			else
			{
				LogUtil.LogWarning( "SycnEnterCommand 重复 id : " + svo.id);
			}
		}
	}
}
