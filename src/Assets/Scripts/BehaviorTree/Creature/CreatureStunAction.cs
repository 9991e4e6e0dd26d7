/*
 * Stun task: StartAnimation stores a direction and raises the run flag. OnStart then either turns
 * the creature against a non-zero direction to push it back, or plays the stun animation. OnUpdate
 * runs for 0.7 seconds, sliding a pushed creature at 10 units per second, then clears the flag and
 * succeeds.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class CreatureStunAction : Action
	{
		public IsRunConditional isRunConditional;

		private bool isRepulse;
		private float time;

		//速度方向
		private Vector3 speedDir;
		//导入方向
		Vector3 dir;

		public void StartAnimation(Vector3 dir)
		{
			isRunConditional.isRun = true;
			this.dir = dir;			
		}

		public override void OnStart()
		{
			CreatureTree selfCreatureTree = (CreatureTree)Owner;
			Creature c = selfCreatureTree.c;

			isRepulse = dir != Vector3.zero;
			if (isRepulse)
			{
				c.Rotation = Quaternion.LookRotation(-dir);
				time = 0;
				speedDir = dir.normalized * 10;
			}
			else
			{
				time = 0;
				c.PlayAnimatorFade(EAnimationName.Stun);
			}
		}

		public override TaskStatus OnUpdate()
		{
			Creature c = ((CreatureTree)Owner).c;
			float deltaTime = TimeSystemMgr.Ins.deltaTime;

			time += deltaTime;
			if (time > 0.7f)
			{
				isRunConditional.isRun = false;
				return TaskStatus.Success;
			}

			if (isRepulse)
			{
				// The target is 10 units ahead, beyond the 7 units reachable in 0.7 seconds, so
				// every step is the full 10 * deltaTime, for example about 0.17 at 60 fps.
				Vector3 target = speedDir + c.Position;
				c.Position = Vector3.MoveTowards(c.Position, target, 10 * deltaTime);
			}

			return TaskStatus.Running;
		}
	}
}
