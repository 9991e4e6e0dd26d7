/*
 * Base skill that loads its config by id, tracks its state and cooldown, and fires one missile per
 * HurtVo of the attack given through SetAt. Cooldown starts only in simulation, through InCD, and
 * counts down in Update. BreakCast returns the skill to Ready, frees the owner's casting lock and
 * sends the owner to idle. Subclasses override Init, Fire, Update, OnCast and CanActiveBreak.
 */
using UnityEngine;

public class Skill
{
    //情景
    protected Attack at;
    public SkillConfigVo skillConfigVo;
    protected Creature owner;

    protected bool isHand;

    //技能状态 - 释放 CD等
    protected SkillStateType state;

    //剩余CD TimeScale锁定
    public float leftCD;

    public Attack SetAt
    {
        set { at = value; }
    }

    //init一个技能
    public void InitSkill(int skillId, Creature owner)
    {
        this.owner = owner;
        skillConfigVo = ConfigManager.Ins.Get<SkillConfigVo>(skillId);
        Init();
    }

    protected virtual void Init()
    {

    }

    public virtual void Fire()
    {
        MissileConfigVo vo = ConfigManager.Ins.Get<MissileConfigVo>(skillConfigVo.missileId);//get飞弹表的值，之后通过赋值的方法在NavMissile的子类里面使用 cfg=vo
        // With no missile config, Fire does nothing. Otherwise SetAt must already have supplied
        // the attack, and each missile gets its own HurtVo and the config's life.
        if (vo != null)
        {
            Missile m;
            foreach (HurtVo item in at.listHurtVo)
            {
                m = SkillFactory.Ins.CreateMissile(vo);
                m.hurtVo = item;
                m.Fire(at, vo.life);
            }
        }
    }

    public void ResetCD()
    {
        SetCD(0);
    }

    /// <summary>
    /// 内部break需要服务器通知。lock释放的时候break
    /// 锁定之后break，释放这个技能（技能状态变为ready），并锁定其他技能，发送结束动画指令切成idle。
    ///外部打断可以不用播放idle，直接做后面的话会出现瞬间会切动画
    ///这个break有点包含AI播的意思
    /// </summary>
    /// <param name="isAnim">是否播放idle</param>
    public virtual void BreakCast(bool isAnim)
    {
        ChangeSkillState(SkillStateType.Ready);
        UnLockAllSkill();
        // Without animation the owner goes idle directly. With animation the current skill is also
        // cleared before the idle plays.
        if (!isAnim)
        {
            owner.DoIdleNoAnim();
        }
        else
        {
            owner.skillGroup.ClearSkillCur();
            owner.DoIdle();
        }
    }

    public virtual void Update(float deltaTime)
    {
        //CD
        if (leftCD > 0)
        {
            leftCD -= deltaTime;
            // Clamped at 0: with 0.05 left and a 0.1 step the result is 0, not -0.05, so IsInCD
            // turns false on that frame.
            if (leftCD <= 0)
            {
                leftCD = 0;
            }
        }
    }

    /// <summary>
    /// 强制打断，例如眩晕打断技能等，由状态机进行统一检查
    /// </summary>
    public virtual bool CanActiveBreak()
    {
        return false;
    }

    /// <summary>
    /// 播放特效,播放动画等开始切换时
    /// </summary>
    public virtual void OnCast()
    {
        //客户端播放特效
        if (MediatorManager.Ins.isBattleMediator)
        {
            string effect = skillConfigVo.effectSound;
            SoundManager.Ins.sePlayer.PlaySE(effect);
        }
    }
    /// <summary>
    /// 放技能状态
    /// </summary>
    protected void ChangeSkillState(SkillStateType state)
    {
        this.state = state;
    }

    /// <summary>
    /// 进入CD，一般在fire后调用
    /// </summary>
    public void InCD()
    {
        if (Game.Ins.isSim)
        {
            // Outside simulation leftCD is not set here.
            SetCD(skillConfigVo.cd);
        }
    }
    /// <summary>
    /// 是否正在cd
    /// </summary>
    /// <returns></returns>
    public bool IsInCD()
    {
        if (leftCD <= 0)
            return false;

        return true;
    }
    /// <summary>
    /// 设置剩余CD
    /// </summary>
    /// <param name="cdTime"></param>
    protected void SetCD(float cdTime)
    {
        leftCD = cdTime;
    }

    /// <summary>
    /// 解除所有技能锁定状态
    /// 1、释放技能过程中
    /// 2、受重创，等眩晕状态时
    /// 3、RefereeMission上报了服务器
    /// </summary>
    protected void UnLockAllSkill()
    {
        owner.skillGroup.isCasting = false;
    }

    //停止动作后不能RemoveBuffType的erasetype，解决方案为创建一个buff，begin时就移除buff
    protected void AddSuperArmor()
    {
        // Adds and removes the same buff id, so each AddSuperArmor is undone by RemoveSuperArmor.
        owner.buffGroup.AddBuff(owner, 1005);
    }

    protected void RemoveSuperArmor()
    {
        owner.buffGroup.RemoveBuff(1005);
    }
}
