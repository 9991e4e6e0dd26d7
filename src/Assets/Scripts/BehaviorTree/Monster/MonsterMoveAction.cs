/*
 * Moves a monster each tick. While returning, it walks to its born point until it is within 1 or
 * 10 seconds have passed. While pursuing, it walks toward the target until adjacent. It returns
 * Success only when the creature is dead.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class MonsterMoveAction : CreatureMoveAction
	{
		public override TaskStatus OnUpdate()
		{
			if (creature.IsAlive())
			{
				if (state == EMoveTowardActionState.back)
				{
					// Example: StartBack at engine time 20 gives up at any time past 30, even if
					// the born point is never reached.
					if(TimeSystemMgr.Ins.EngineTime - timeBack > 10f) {
						StopMove();
						return TaskStatus.Failure;
					}
					else if (DistanceToBorn() <= 1)
					{						
						StopMove();
						return TaskStatus.Failure;
					}
					else
					{
						MoveToBorn();
					}
				}
				else if (state == EMoveTowardActionState.purse)
				{
					
					//追上目标，站住
					if (cTar == null  || SkillUtil.Ins.IsNextTo(creature, cTar))
					{
						StopMove();
						return TaskStatus.Failure;
					}
					else
					{
						MoveTo(vo.cTar.GetHitPosition(creature.Position));
					}
				}
				return TaskStatus.Failure;
			}
			else
			{
				StopMove();
				return TaskStatus.Success;
			}
		}

		public void CheckBack()
		{
			// Only a pursuing monster that is away from its born point starts returning.
			if (state == EMoveTowardActionState.purse && DistanceToBorn() > 0f)
			{
				StartBack();
			}
		}

		private float DistanceToBorn()
		{
			float distance = PointUtil.Distance(creature.navInfo.currentPoint, creature.bornPoint);
			return distance;
		}

		private void MoveToBorn()
		{
			NavigationUtil.AStarMoveToUpdate(creature, creature.bornPoint);
		}

	}
}
