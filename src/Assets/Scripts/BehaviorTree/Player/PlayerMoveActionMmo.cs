/*
 * Follows the same pursuit rules as PlayerMoveAction, except that each step aims at the target's
 * position rather than its hit position.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class PlayerMoveActionMmo : CreatureMoveAction
	{
		public override TaskStatus OnUpdate()
		{
			if (creature.IsAlive())
			{
				if (state == EMoveTowardActionState.purse)
				{
					// cTar is refreshed from vo on every tick, so the attack task reads the target
					// being chased.
					cTar = vo.cTar;
					if (cTar != null)
					{
						if (vo.skillId == 0)
						{
							if (SkillUtil.Ins.IsNextTo(creature, cTar))
							{
								CancelPurse();
								return TaskStatus.Failure;
							}
						}
						else
						{
							//技能追击
							if (SkillUtil.Ins.CanReach(vo.skillId, creature, cTar))
							{
								UseSkill(vo.skillId, creature, cTar);
								return TaskStatus.Failure;
							}
						}
					}
					else
					{
						CancelPurse();
						return TaskStatus.Failure;
					}

					MoveTo(vo.cTar.Position);
				}
				return TaskStatus.Failure;
			}
			else
			{
				DisenableRun();
				return TaskStatus.Success;
			}
		}
	}
}
