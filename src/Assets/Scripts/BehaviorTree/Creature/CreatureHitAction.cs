/*
 * StartAnimation moves an idle or already-hit creature into the hit state and restarts the timer,
 * and OnUpdate sends it back to idle once more than 0.55 seconds have passed.
 */
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class CreatureHitAction : Action
	{		
		private float time;

		public void StartAnimation()
		{
			Creature c = ((CreatureTree)Owner).c;
			// Any state other than idle or hit is left untouched, and the timer is not reset.
			if (c.IsCreatureStateType(CreatureStateType.idle) || c.IsCreatureStateType(CreatureStateType.hit))
			{
				time = 0;
				c.ChangeFSM(CreatureStateType.hit);
				c.PlayAnimatorFade(EAnimationName.Hit);
			}
		}

		public override TaskStatus OnUpdate()
		{
			float deltaTime = TimeSystemMgr.Ins.deltaTime;
			Creature c = ((CreatureTree)Owner).c;

			time += deltaTime;
			if (time > 0.55f)
			{
				// Checks the state again, so only a creature still in hit after 0.55 seconds is
				// sent to idle.
				if (c.IsCreatureStateType(CreatureStateType.hit))
				{
					c.DoIdle();
				}
				return TaskStatus.Failure;
			}

			return TaskStatus.Failure;
		}
	}
}
