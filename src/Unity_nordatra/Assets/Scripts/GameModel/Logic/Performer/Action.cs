/*
 * Defines action state enums and the base for performer actions driven by an ActionConfigVo. Init
 * binds the config and owner and marks the action finished. Execute resets the timer, plays the
 * animation and starts the effect. Subclasses advance in Update, and Break ends the action and
 * stops the effect.
 */
using System;
public enum EActionSequenceState
{
    none,
    hand,
    act,
    fadeOut,
    done
}

public enum EActionOverState
{
    done,
    fadeOut,
    next
}

public abstract class PerformerAction
{
    public ActionConfigVo configVo;
    private Creature owner;
    protected float curTime;
    protected bool isHand;
    protected bool isFinish;
    internal float duration;
    protected PerformerAction()
    {

    }
    public bool IsHand
    {
        get
        {
            return isHand;
        }
    }
    public virtual bool CanActiveBreak()
    {
        return false;
    }
    public bool IsFinish
    {
        get
        {
            return this.isFinish;
        }
    }
    public void Init(ActionConfigVo configVo, Creature owner)
    {
        this.configVo = configVo;
        this.owner = owner;
        // An action starts finished, so one that was never executed counts as done.
        this.isFinish = true;
    }
    public virtual void Execute()
    {
        this.curTime = 0f;
        this.isFinish = false;
        PlayAnimation();
        owner.PlayEffect(configVo.effectPath, configVo.eBindPoint);
    }
    private void PlayAnimation()
    {
        owner.PlayAnimator(this.configVo.anim, this.configVo.fadeTime, 0.375f);
    }
    public virtual void Update(float deltaTime)
    {

    }
    public virtual void Break()
    {
        // Only the first Break on a running action stops the effect; repeated calls do nothing.
        if (!this.isFinish)
        {
            this.isFinish = true;
            this.isHand = false;
            owner.StopEffect(configVo.effectPath, configVo.eBindPoint);
        }
    }
}
