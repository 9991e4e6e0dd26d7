/*
 * Plays a blast at the attack position for its whole life. After cfg.handTime it re-picks targets
 * and applies hurt once per second, the first time at once because frequency starts at 999.
 */
using UnityEngine;

public class PositionCircleMissile : NavMissile
{
    float frequency = 999f;

    public override void Update(float deltaTime)
    {
        if (isRemove)
        {
            return;
        }

        if (time > life)
        {
            Dead();
            return;
        }

        if (time == 0)
        {
            Blast(at.Position, life);
        }

        time += deltaTime;

        if (time > cfg.handTime)
        {
            frequency += deltaTime;

            if (frequency >= 1f)
            {
                frequency = 0;
                AoeSkillUtil.Ins.GetListTargetSim(at);
                DoHurt();
            }
        }
    }
}
