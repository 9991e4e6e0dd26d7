/*
 * Timed attack check that runs only while wall attacks are enabled globally, and otherwise fails.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class WallAttackCondition : CreatureAttackCondition
	{
		public override TaskStatus OnUpdate()
		{
			if (Game.Ins.wallAttack)
			{
				return base.OnUpdate();
			}
			else
			{
				return TaskStatus.Failure;
			}
			
		}
	}
}
