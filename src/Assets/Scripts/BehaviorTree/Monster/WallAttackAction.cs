/*
 * City-wall task that each tick tries to cast the first skill in the wall's config list, and skips
 * casting when that id has no skill config.
 */
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class WallAttackAction : Action
	{
		CityWall wall;
		
		public override void OnStart()
		{
			wall = ((Owner as CreatureTree)).c as CityWall;
		}

		private void UpdateCheckSkill()
		{
			int skillId = wall.creatureConfigVo.listSkill[0];
			Attack at = SkillUtil.Ins.CreateAt(skillId);
			if (at.skillConfigVo != null)
			{
				wall.UseSkillSim(at);
			}
		}

		public override TaskStatus OnUpdate()
		{
			UpdateCheckSkill();
			return TaskStatus.Failure;
		}

	}
}
