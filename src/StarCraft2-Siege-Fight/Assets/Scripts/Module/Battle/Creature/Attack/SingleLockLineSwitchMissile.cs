/*
 * Chains through targets one at a time. In simulation it first queues every living creature of the
 * target camp, then flies to the first queued target. On arrival it plays the blast there, applies
 * that entry and drops it, so the next frame heads for the next target. It dies after eight
 * seconds or once the queue is empty.
 */
using UnityEngine;

public class SingleLockLineSwitchMissile : NavMissile
{

    float speed;

    protected override void Start()
    {
        Transform tf = at.CreatureFire.GetBindPointTransform(cfg.eStartBindPoint);
        Position = tf.position;
        speed = cfg.acceleration;
        Rotation = at.CreatureFire.Rotation;
        life = 8;
        // The fixed speed of 5 replaces the configured acceleration read just above.
        speed = 5;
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

        Vector3 tar = GetTarPosition();

        float distance = speed * deltaTime;
        float moveDis = Vector3.Distance(Position, tar);

        if (moveDis < distance)
        {
            distance = moveDis;
        }
        Position = Vector3.MoveTowards(Position, tar, distance);
        Vector3 dr = tar - Position;
        if (dr != Vector3.zero)
        {
            Rotation = Quaternion.LookRotation(dr);
        }

        // 因为是单位移动，所有用到不大于1来取得整数，不会造成Game3dUtil.IsArrive停止
        if (Game3dUtil.IsArrive(Position, tar))
        {
            // Expects at least one queued HurtVo here and in GetTarPosition, since both read index
            // 0.
            Creature c = at.listHurtVo[0].GetCreatureTar;
            if (c != null)
            {
                Singleton<EffectManager>.Ins.PlayWorldEffectPos(cfg.effectBlast, c.GetHitPositionBind(cfg.eTargetBindPoint, at.CreatureFire.Position), cfg.effectBlastTime, at.CreatureFire.Position);
            }
            DoHurtVo(at.listHurtVo[0]);
            at.listHurtVo.RemoveAt(0);
            if (at.listHurtVo.Count == 0)
            {
                Dead();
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

    protected Vector3 GetTarPosition()
    {
        Creature ctar = at.listHurtVo[0].GetCreatureTar;
        if (ctar != null)
        {
            Vector3 position = ctar.GetHitPositionBind(cfg.eTargetBindPoint, at.CreatureFire.Position);
            return position;
        }
        // A missing target sends the missile to the world origin, and the entry is still applied
        // when it arrives there.
        return Vector3.zero;
    }
}
