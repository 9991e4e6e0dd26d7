/*
 * Player attack task bound to PlayerMoveActionMmo. Its skill check matches the shared one, except
 * that a selected skill whose config type is character is never cast here.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class PlayerAttackActionMmo : CreatureAttackAction
	{
		public override void OnStart()
		{
			creatureMoveAction = ((Owner as CreatureTree)).FindTask<PlayerMoveActionMmo>();
			creatureMoveAction.creature = (Owner as CreatureTree).c;
		}

		protected override void UpdateCheckSkill()
		{
			Creature cTar = creatureMoveAction.cTar;
			Creature c = creatureMoveAction.creature;
			
			int id = SkillUtil.Ins.SelectSkill(c, cTar);
			if (id != 0)
			{
				SkillConfigVo vo=ConfigManager.Ins.Get<SkillConfigVo>(id);
				// A selected character skill ends the tick without casting or pursuing.
				if (vo.eSkillType == ESkillType.character)
				{
					return;
				}
				creatureMoveAction.UseSkill(id, c, cTar);
			}
			else if (!SkillUtil.Ins.IsNextTo(c, cTar))
			{
				c.ImpPurse(id, cTar);
			}
		}

		public override TaskStatus OnUpdate()
		{
			return base.OnUpdate();
		}

	}

}
