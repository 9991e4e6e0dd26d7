/*
 * Shared movement task that holds the pursuit data, the current target and a pursue or back state,
 * and drives the IsRunConditional flag. StartPurse and StartBack raise the flag and set the state,
 * while StopMove, DisenableRun and UseSkill clear it and stop navigation. Subclasses read state,
 * vo and cTar each tick to steer, and the attack tasks call UseSkill and StopMove on it.
 */
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// 移动
	/// </summary>
	public class CreatureMoveAction : Action
	{        
        public IsRunConditional isRunConditional;

        /// <summary>
        /// 追击数据
        /// </summary>
        protected MoveVo vo;
        public Creature creature;

		internal EMoveTowardActionState state;
		
		internal Creature cTar;
		protected float timeBack;		

		protected void MoveTo(UnityEngine.Vector3 vecTar)
		{
			// Converts the world position to a map grid point before the A* step.
			Point pTar = MapManager.Ins.Change3DToPoint(vecTar);
			NavigationUtil.AStarMoveToUpdate(creature, pTar);
		}

		public void UseSkill(int id, Creature c, Creature cTar)
		{
			Attack at = SkillUtil.Ins.CreateAt(id);
			// Run is disabled only when the id resolves to a skill config; otherwise movement
			// carries on.
			if(at.skillConfigVo != null)
			{
				DisenableRun();
				at.SetCreatureTarMustSim = cTar;
				c.UseSkillSim(at);
			}
		}

		/// <summary>
		/// 停止移动
		/// </summary>
		public void DisenableRun()
		{
            isRunConditional.isRun = false;
			creature.StopNavigation();            
        }		

		public void CancelPurse()
		{
			if(state == EMoveTowardActionState.purse)
			{
				StopMove();
			}
		}

		/// <summary>
		/// 停止移动并恢复idle
		/// </summary>
		public void StopMove()
		{
			DisenableRun();
			creature.DoIdle();
		}

		/// <summary>
		/// 开始追
		/// </summary>
		/// <param name="vo"></param>
		public void StartPurse(MoveVo vo)
		{			
			this.vo = vo;
			isRunConditional.isRun = true;
			state = EMoveTowardActionState.purse;
		}

		/// <summary>
		/// 开始回营
		/// </summary>
		public void StartBack( )
		{
			// Repeated calls while already returning keep the first timeBack, so the 10-second
			// limit that subclasses count is not restarted.
			if (state == EMoveTowardActionState.back)
			{
				return;
			}				
			isRunConditional.isRun = true;
			state = EMoveTowardActionState.back;	
			timeBack = TimeSystemMgr.Ins.EngineTime;
		}

		public void SetHatred(Creature c)
		{			

		}

	}
 }
