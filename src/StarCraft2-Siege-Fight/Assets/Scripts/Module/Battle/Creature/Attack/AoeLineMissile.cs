/*
 * Flies straight ahead from the firer's start bind point for four seconds and spreads its hurt out
 * over that time. In simulation it first queues every living target of the configured camp. It
 * then pops the first queued HurtVo every 0.2 seconds and applies it. Entries still queued when
 * life runs out get no hurt from this missile.
 */
using UnityEngine;

public class AoeLineMissile : NavMissile
{
    float speed;
    /// <summary>
    /// Starting at 999 makes the first Update apply a hurt at once. After that the counter resets
    /// to 0 and must climb back to 0.2.
    /// </summary>
    float frequency = 999f;
    float interval = 0.2f;

    protected override void Start()
    {
        Transform tf = at.CreatureFire.GetBindPointTransform(cfg.eStartBindPoint);
        Position = tf.position;
        speed = cfg.acceleration;
        Rotation = at.CreatureFire.Rotation;
        life = 4;
    }

    public override void Update(float deltaTime)
    {
        if (isRemove)
        {
            return;
        }

        if (time == 0 && Game.Ins.isSim)
        {
            at.SetListTargetSim(AoeSkillUtil.Ins.GetListTargetAll(at));
        }

        time += deltaTime;

        if (time > life)
        {
            Dead();
            return;
        }
        Transform.Translate(Vector3.forward * deltaTime * speed);

        frequency += deltaTime;

        if (frequency >= interval)
        {
            frequency = 0;

            if (at.listHurtVo.Count > 0)
            {
                DoHurtVo(at.listHurtVo[0]);
                at.listHurtVo.RemoveAt(0);
            }
        }
    }

    void DoHurtVo(HurtVo vo)
    {
        if (Game.Ins.isSim)
        {
            at.CalcHurtSim(vo);
        }
        HandleHurtVo(vo);
    }

}
