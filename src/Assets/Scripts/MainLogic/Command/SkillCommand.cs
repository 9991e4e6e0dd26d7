/// <summary>
/// Deferred skill cast that is ready when the caster can cast. On execution it skips a dead caster;
/// otherwise it binds the attack to the skill, turns toward the target and casts.
/// </summary>
public class SkillCommand : EntityCommand
{
    Skill skill;
    Attack at;

    public void Init(Skill s, Attack a)
    {
        skill = s;
        at = a;
    }

    public override bool CanExecute()
    {
        bool can = SkillUtil.Ins.CanSkill(at.CreatureFire);
        return can;
    }

    public override void Execute()
    {
        if (!at.CreatureFire.IsAlive())
        {
            return;
        }
        skill.SetAt = at;
        SkillUtil.Ins.TurnToTarget(at.CreatureFire, at);
        at.CreatureFire.CastSkill(skill);        
    }

}
