/*
 * Flies an arc to its target. Each frame it aims at the target, tilts its nose up by an angle that
 * shrinks with the remaining distance, then moves forward. On arrival it hides and waits until
 * MaxTime has passed. Then, in simulation and for non-locked skills, it picks targets around the
 * landing point, and it blasts, applies hurt and dies.
 */
using UnityEngine;

public class SingleLockParabolaMissile : NavMissile
{
    protected const float Angle = 45f;

    protected float speed;

    protected float startDistance;

    protected float MaxTime;

    protected Vector3 tarPosition;

    protected override void Start()
    {
        Transform tf = at.CreatureFire.GetBindPointTransform(cfg.eStartBindPoint);
        Position = tf.position;
        speed = cfg.acceleration;
        Rotation = at.CreatureFire.Rotation;
        startDistance = GetDistance();
        // Example: a start distance of 10 and speed 5 give 2.2 seconds. A non-locked skill has a
        // start distance of 0, so its MaxTime is 0.2.
        MaxTime = startDistance / speed + 0.2f;
    }

    public override void Update(float deltaTime)
    {
        if (isRemove)
        {
            return;
        }
        time += deltaTime;

        if (time > life)
        {
            Dead();
            return;
        }
        float distance = speed * deltaTime;
        Vector3 tar = GetTarPosition();
        float moveDis = Vector3.Distance(Position, tar);
        if (moveDis < distance)
        {
            distance = moveDis;
        }

        // The pitch is the full 45 degrees at launch and falls in step with the distance left:
        // halfway there it is 22.5, and near the target it is close to 0.
        float quaternionXAngle = Mathf.Min(1, moveDis / startDistance) * Angle;
        Transform.LookAt(tar);
        // A negative rotation about x tilts the forward axis upward in Unity, so the missile
        // climbs early and dips as the tilt fades.
        Rotation = Rotation * Quaternion.Euler(Mathf.Clamp(-quaternionXAngle, -Angle, Angle), 0f, 0f);
        Transform.Translate(Vector3.forward * distance);

        // 因为是单位移动，所有用到不大于1来取得整数，不会造成Game3dUtil.IsArrive停止
        if (Game3dUtil.IsArrive(Position, tar))
        {
            Hide();
            if (time > MaxTime)
            {
                if (Game.Ins.isSim)
                {
                    if (at.skillConfigVo.eSkillTargetType != ESkillTargetType.HandleObject)
                    {
                        at.SetListTargetSim(AoeSkillUtil.Ins.GetCanAttackCreatureCircleSim(at.CreatureFire, at.skillConfigVo, Position));
                    }
                }
                Blast();
                DoHurt();
                Dead();
            }
        }
    }

    protected float GetDistance()
    {
        if (at.skillConfigVo.eSkillTargetType == ESkillTargetType.HandleObject)
        {
            Vector3 tar = GetTarPosition();
            if (tar != Vector3.zero)
            {
                return Vector3.Distance(Position, tar);
            }
        }
        return 0f;
    }

    protected Vector3 GetTarPosition()
    {
        if (at.skillConfigVo.eSkillTargetType == ESkillTargetType.HandleObject)
        {
            Creature ctar = at.CreatureTarMust;
            if (ctar != null)
            {
                Vector3 position = ctar.GetHitPositionBind(cfg.eTargetBindPoint, at.CreatureFire.Position);
                return position;
            }
            return Vector3.zero;
        }
        return tarPosition;
    }
}
