/*
 * Monster attack task that binds the tree's MonsterMoveAction to its creature at start and, when
 * there is no target, asks it to head back rather than only stopping.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class MonsterAttackAction : CreatureAttackAction
	{

        MonsterMoveAction monsterMoveAction;
		
		public override void OnStart()
		{
			creatureMoveAction = monsterMoveAction = ((Owner as CreatureTree)).FindTask<MonsterMoveAction>();
			creatureMoveAction.creature = (Owner as CreatureTree).c;
		}

		protected override void UpdateNoTar()
		{
			monsterMoveAction.CheckBack();
		}

	}
}
