/*
 * Each tick this task refreshes the alert target through the linked move action, then casts a
 * selected skill, starts pursuit when the target is out of reach, or stops moving when there is no
 * target. It always returns Failure.
 */
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// 攻击
	/// </summary>
	public class CreatureAttackAction : Action
	{
		/// <summary>
		/// Subclasses assign this in OnStart, and UpdateCheckSkill and OnUpdate dereference it, so
		/// it must be set before the first update.
		/// </summary>
		protected CreatureMoveAction creatureMoveAction;
		float timer;

		/// <summary>
		/// 检查技能，是否释放，或移动
		/// </summary>
		protected virtual void UpdateCheckSkill()
		{
			Creature cTar = creatureMoveAction.cTar;
			Creature c = creatureMoveAction.creature;
			int id = SkillUtil.Ins.SelectSkill(c, cTar);
			if (id!=0)
			{
				creatureMoveAction.UseSkill(id, c, cTar);
			}
			else if(!SkillUtil.Ins.IsNextTo(c,cTar))
			{
				c.ImpPurse(id, cTar);
			}			
		}

		protected virtual void UpdateNoTar()
		{
			creatureMoveAction.StopMove();			
		}

		public override TaskStatus OnUpdate()
		{
			SkillUtil.Ins.GetAlertTar(creatureMoveAction);
			if (creatureMoveAction.cTar!=null)
			{
				UpdateCheckSkill();
			}
			else
			{
				UpdateNoTar();
			}
			return TaskStatus.Failure;
		}
		
	}
}
