/*
 * Appears at the target's hit bind point instead of flying there. Once cfg.handTime has passed, it
 * blasts, applies its hurt and removes itself, in that order.
 */
using UnityEngine;

public class LockDirectMissile : NavMissile
{

    protected override void Start()
    {
        Creature ctar = hurtVo.GetCreatureTar;
        if (ctar == null)
        {
            LogUtil.LogError_sys("非致命错误:LockDirectMissile Start target null ; hurtVo.uidCreatureTar:" + hurtVo.targetUid);
            return;
        }
        Position = ctar.GetHitPositionBind(cfg.eTargetBindPoint, at.CreatureFire.Position);
    }

    public override void Update(float deltaTime)
    {
        if (isRemove)
        {
            return;
        }
        time += deltaTime;

        if (time > cfg.handTime)
        {
            Blast();
            DoHurt();
            Dead();
        }
    }
}
