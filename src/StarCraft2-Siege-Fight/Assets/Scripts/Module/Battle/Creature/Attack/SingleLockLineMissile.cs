/*
 * Flies from the firer's start bind point toward a target point, turning to face it each frame. On
 * arrival it re-picks targets in simulation, then blasts, applies hurt and removes itself. If
 * three seconds pass first, it is removed with no hurt.
 */
using UnityEngine;

public class SingleLockLineMissile : NavMissile
{

    protected float speed;

    protected Vector3 tarPosition;

    protected override void Start()
    {
        Transform tf = at.CreatureFire.GetBindPointTransform(cfg.eStartBindPoint);
        Position = tf.position;
        speed = cfg.acceleration;
        Rotation = at.CreatureFire.Rotation;
        life = 3;
    }

    void OnTargetDisappear(string desc)
    {
        LogUtil.LogError_sys(desc);
        Dead();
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

        Vector3 tar = GetTarPosition();

        float distance = speed * deltaTime;
        float moveDis = Vector3.Distance(Position, tar);
        // The step is capped at the remaining distance. Speed 10 and deltaTime 0.1 give a 1-unit
        // step, but with only 0.4 left it moves 0.4.
        if (moveDis < distance)
        {
            distance = moveDis;
        }
        Position = Vector3.MoveTowards(Position, tar, distance);
        Vector3 dr = tar - Position;
        // Skips LookRotation when the missile sits on the target, since a zero vector has no
        // direction.
        if (dr != Vector3.zero)
        {
            Rotation = Quaternion.LookRotation(dr);
        }

        // 因为是单位移动，所有用到不大于1来取得整数，不会造成Game3dUtil.IsArrive停止
        if (Game3dUtil.IsArrive(Position, tar))
        {
            if (Game.Ins.isSim)
            {
                AoeSkillUtil.Ins.GetListTargetSim(at);
            }
            Blast();
            DoHurt();
            Dead();
        }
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
            // A locked target that is gone sends the missile toward the world origin, and other
            // target types use tarPosition.
            return Vector3.zero;
        }
        return tarPosition;
    }
}
