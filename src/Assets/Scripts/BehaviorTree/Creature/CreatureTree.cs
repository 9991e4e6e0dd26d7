/*
 * Behavior tree that carries the creature its tasks act on; Init must run before any task reads c.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	public class CreatureTree : BehaviorTree
	{		
		public Creature c;

		public void Init(Creature creature)
		{
			this.c = creature;
		}
	}
}
