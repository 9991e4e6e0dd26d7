//怪物对应的游戏内对象
public class Monster : Creature
{
    public MonsterConfigVo monsterConfigVo;

    public bool isAppearance;                           //NPC是否处于不可见状态 (TRUE为不可见)

    public Monster()
    {

    }

    #region 独有属性

    /// <summary>
    /// Every Monster reports itself as a boss; no state is consulted.
    /// </summary>
    public bool isBoss
    {
        get
        {
            return true;
        }
    }
    #endregion

    public override void Release()
    {
        creatureInfo.Clear();
        UnityEngine.Object.Destroy(this.treeMain);
        // Hands the GameObject to MemPoolManager.RemoveInstance, keyed by the relative path built
        // from the config's res. Unlike Leader.Release, base.Release is not called.
        Singleton<MemPoolManager>.Ins.RemoveInstance(PathUtil.GetCharRelativePath(creatureConfigVo.res), Transform.gameObject);
    }

    public override void Init(CreatureConfigVo cfgVo, UnityEngine.GameObject go)
    {
        // The as cast yields null for a config of another type, and InitAttributeSim would then
        // fail when it reads atk.
        monsterConfigVo = cfgVo as MonsterConfigVo;
        base.Init(cfgVo, go);
        creatureInfo.Init(this);
        Visible = true;
    }

    protected override void InitAttributeSim()
    {
        base.InitAttributeSim();
        SetAttribute(ECreatureAttributeType.ATK, ECreatureAttributeBound.Value, monsterConfigVo.atk);
        // Sets max health, then adds the same amount, so the monster starts at full health.
        SetHp(ECreatureAttributeBound.Max, monsterConfigVo.hp);
        ModifyHPSim(monsterConfigVo.hp);
    }

    protected override void InitTreeSim(bool StartWhenEnabled)
    {
        base.InitTreeSim(StartWhenEnabled);
        creatureMoveAction = treeMain.FindTask<BehaviorDesigner.Runtime.Tasks.MonsterMoveAction>();
    }

    protected override bool IsDead()
    {
        // While isAppearance is true the monster counts as dead whatever its health.
        return isAppearance || base.IsDead();
    }

    public override void ImpPurse(int skillId, Creature tar)
    {
        if (StartMove())
        {
            MoveVo moveVo = MoveVo.GetMoveVo(skillId, tar);
            creatureMoveAction.StartPurse(moveVo);
        }
    }

    public override void DoClear()
    {
        base.DoClear();
        // If not already removed, the monster is hidden and TimerDoClear is scheduled after
        // Const.BodyDisappearTime, 2 seconds.
        if (!isRemove)
        {
            Visible = false;
            //更新时间暂时不受时间控制，等动画播放完成后再进行移除操作
            TimerMgr.Ins.AddTimer(TimerDoClear, Const.BodyDisappearTime);
        }
    }
}
