/*
 * Adds two gates before the shared timed check: monster attacks must be enabled globally, and
 * isAppearance must be false on the monster.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class MonsterAttackCondition : CreatureAttackCondition
	{

		public override TaskStatus OnUpdate()
		{
			if (Game.Ins.monsterAttack)
			{

				Monster c = (Owner as CreatureTree).c as Monster;

				if (c.isAppearance) return TaskStatus.Failure;

				return base.OnUpdate();
			}
			else
			{
				return TaskStatus.Failure;
			}

		}
	}
}
