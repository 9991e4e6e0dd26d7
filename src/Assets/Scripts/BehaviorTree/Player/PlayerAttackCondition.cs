/*
 * Player attack check that keeps the shared 0.5-second throttled condition unchanged.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class PlayerAttackCondition : CreatureAttackCondition
	{
	}
}
