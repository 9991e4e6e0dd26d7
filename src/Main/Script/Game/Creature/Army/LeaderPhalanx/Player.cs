/*
 * A Creature configured by a LeaderConfigVo that copies attack, full health and skills from its
 * config. Update detects death and, after six seconds, revives it through DoRelive. Pursuit looks
 * up the PlayerMoveActionMmo task in the behavior tree on each call.
 */
using UnityEngine;

public class Player : Creature
{
    public LeaderConfigVo playerConfigVo;
    /// <summary>
    /// True while a death has been noticed and the revive countdown is running.
    /// </summary>
    private bool isRelive;
    private float timeRelive;

    public Player()
    {

    }

    //组件实例化
    public override void Init(CreatureConfigVo cfgVo, GameObject go)
    {
        this.playerConfigVo = cfgVo as LeaderConfigVo;
        base.Init(cfgVo, go);
        this.Visible = true;
    }

    protected override void InitAttributeSim()
    {
        base.InitAttributeSim();
        SetAttribute(ECreatureAttributeType.ATK, ECreatureAttributeBound.Value, playerConfigVo.atk);
        SetHp(ECreatureAttributeBound.Max, playerConfigVo.hp);
        ModifyHPSim(playerConfigVo.hp);
    }

    protected override void InitSkill()
    {
        skillGroup.AddSkill(playerConfigVo.listSkill);
    }

    public float GetReliveTime()
    {
        return timeRelive;
    }

    public override void ImpPurse(int skillId, Creature tar)
    {
        if (StartMove())
        {
            MoveVo moveVo = MoveVo.GetMoveVo(skillId, tar);
            BehaviorDesigner.Runtime.Tasks.PlayerMoveActionMmo mm = treeMain.FindTask<BehaviorDesigner.Runtime.Tasks.PlayerMoveActionMmo>();
            mm.StartPurse(moveVo);
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        // Death is caught only once, because the flag stops the six-second timer from being reset
        // on later frames.
        if (!isRelive)
        {
            if (IsDead())
            {
                isRelive = true;
                timeRelive = 6f;
            }
        }
        else
        {
            // Counts down by frame time; at 60 fps about 360 frames pass before it drops below
            // zero and DoRelive runs.
            timeRelive -= deltaTime;
            if (timeRelive < 0)
            {
                DoRelive();
            }
        }
    }

    public override void DoRelive()
    {
        base.DoRelive();
        // Cleared after base revival so the next death can start a new countdown.
        this.isRelive = false;
    }
}
