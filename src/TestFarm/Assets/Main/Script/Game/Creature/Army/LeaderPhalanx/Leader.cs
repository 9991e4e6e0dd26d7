/// <summary>
/// A Creature configured by a LeaderConfigVo. Init stores the config before base initialization,
/// then initializes creatureInfo and makes the creature visible, and InitAttributeSim copies attack
/// and full health from the config. Tree setup binds a PlayerMoveAction as the move action that
/// ImpPurse drives. DoClear hides the creature and clears it after Const.BodyDisappearTime.
/// </summary>
public class Leader : Creature
{
    public LeaderConfigVo generalConfigVo;                  //配置表

    public Leader()
    {

    }

    public override void Init(CreatureConfigVo cfgVo, UnityEngine.GameObject go)
    {
        generalConfigVo = cfgVo as LeaderConfigVo;
        base.Init(cfgVo, go);
        creatureInfo.Init(this);
        Visible = true;
    }

    protected override void InitAttributeSim()
    {
        base.InitAttributeSim();
        SetAttribute(ECreatureAttributeType.ATK, ECreatureAttributeBound.Value, generalConfigVo.atk);
        SetHp(ECreatureAttributeBound.Max, generalConfigVo.hp);
        ModifyHPSim(generalConfigVo.hp);
    }

    protected override void InitTreeSim(bool StartWhenEnabled)
    {
        base.InitTreeSim(StartWhenEnabled);
        creatureMoveAction = treeMain.FindTask<BehaviorDesigner.Runtime.Tasks.PlayerMoveAction>();
    }

    public override void ImpPurse(int skillId, Creature tar)
    {
        if (StartMove())
        {
            MoveVo moveVo = MoveVo.GetMoveVo(skillId, tar);
            creatureMoveAction.StartPurse(moveVo);
        }
    }

    public override void Release()
    {
        // Unlike Monster.Release, this runs base.Release first and then destroys the behavior
        // tree.
        base.Release();
        UnityEngine.Object.Destroy(this.treeMain);
    }

    public override void DoClear()
    {
        base.DoClear();
        if (!isRemove)
        {
            Visible = false;
            //更新时间暂时不受时间控制，等动画播放完成后再进行移除操作
            TimerMgr.Ins.AddTimer(TimerDoClear, Const.BodyDisappearTime);
        }
    }
}
