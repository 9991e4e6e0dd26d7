/*
 * Arcs from the firer's attack bind point to its HurtVo's target and follows the target as it
 * moves. It logs and dies if the target disappears or its life runs out. On arrival it hides and
 * waits until MaxTime has passed, then applies hurt and dies, playing no blast.
 */
using UnityEngine;

public class SingleLockParabolaTimeMissile : NavMissile
{
    protected const float Angle = 45f;

    protected float speed;

    protected float startDistance;

    protected float MaxTime = 1.2f;

    protected override void Start()
    {
        Creature ctar = hurtVo.GetCreatureTar;
        if (ctar == null)
        {
            OnTargetDisappear("LockFlyMissileTime start cTar null");
            return;
        }
        Vector3 position = at.CreatureFire.GetAtkPositionBind(cfg.eStartBindPoint, ctar.Position);
        Position = position;
        Vector3 tar = ctar.GetHitPositionBind(cfg.eTargetBindPoint, position);
        Vector3 dr = tar - position;
        if (dr != Vector3.zero)
        {
            Rotation = Quaternion.LookRotation(dr);
        }
        float dis = Vector3.Distance(position, tar);
        // Speed is distance times MaxTime, so a target 10 away gives speed 12.
        speed = dis * MaxTime;
        startDistance = dis;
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
            OnTargetDisappear("飞行时间超时");
            return;
        }

        if (time > MaxTime)
        {
            // Past MaxTime the speed rises by 1 on every Update call, so a missile that has not
            // yet arrived keeps speeding up.
            speed += 1;
        }

        if (hurtVo.GetCreatureTar == null)
        {
            OnTargetDisappear("LockFlyMissileTime update cTar null");
            return;
        }

        Vector3 tar = GetTarPosition();

        float moveDis = Vector3.Distance(Position, tar);
        float distance = speed * deltaTime;
        // Within 0.01 of the target it stops moving and turning, so LookAt and the pitch are not
        // applied at the target itself.
        if (moveDis >= 0.01f)
        {
            if (moveDis < distance)
            {
                distance = moveDis;
            }

            float quaternionXAngle = Mathf.Min(1, moveDis / startDistance) * Angle;
            Transform.LookAt(tar);
            Rotation = Rotation * Quaternion.Euler(Mathf.Clamp(-quaternionXAngle, -Angle, Angle), 0f, 0f);
            Transform.Translate(Vector3.forward * distance);
        }

        // 因为是单位移动，所有用到不大于1来取得整数，不会造成Game3dUtil.IsArrive停止
        if (Game3dUtil.IsArrive(Position, tar))
        {
            Hide();
            if (time > MaxTime)
            {
                DoHurt();
                Dead();
            }
        }
    }

    void OnTargetDisappear(string desc)
    {
        LogUtil.LogError_sys(desc);
        Dead();
    }

    protected Vector3 GetTarPosition()
    {
        if (at.skillConfigVo.eSkillTargetType == ESkillTargetType.HandleObject)
        {
            Creature ctar = hurtVo.GetCreatureTar;
            if (ctar != null)
            {
                // The launch bind point is recomputed against the target's current position before
                // its hit point is found. Non-locked skills fall through to the world origin.
                Vector3 position = at.CreatureFire.GetAtkPositionBind(cfg.eStartBindPoint, ctar.Position);
                Vector3 tar = ctar.GetHitPositionBind(cfg.eTargetBindPoint, position);
                return tar;
            }
        }
        return Vector3.zero;
    }
}
