/*
 * Player attack task that binds the tree's PlayerMoveAction to the player creature before the
 * shared attack logic runs.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class PlayerAttackAction : CreatureAttackAction
	{
		public override void OnStart()
		{
			creatureMoveAction = ((Owner as CreatureTree)).FindTask<PlayerMoveAction>();
			creatureMoveAction.creature = (Owner as CreatureTree).c;
		}
	}
}
