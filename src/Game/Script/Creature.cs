/*
 * Runs one battle unit by tying config data, attributes, skills, buffs, a state machine and
 * movement onto the animated entity. Init wires the groups and animation, and in simulation mode
 * it also adds a behavior tree and attributes. Skill requests pass target-camp and range checks
 * before entering the command group. Buff and destination changes arrive through SyncBuff and
 * SyncDestPoint. Update drives all of these each frame in a fixed order, and movement toward the
 * synced destination runs only outside simulation. DoDead starts death and calls DoClear after a
 * three-second timer.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;

public class Creature : AnimationEntity
{
    public long roleId;
    public EGroupCamp eGroupCamp;
    public EBattleCamp eBattleCamp;
    public ENationCamp eNationCamp;
    /// <summary>
    /// Minimap icon set by BindMonsterSprite. Update positions it each frame and DoClear releases
    /// it.
    /// </summary>
    private ComponentCreatureSpriteView creatureSpriteView;

    public int location;
    public AttributeGroup attributeGroup = new AttributeGroup();
    public BuffGroup buffGroup = new BuffGroup();
    public SkillGroup skillGroup = new SkillGroup();
    public SkillCommandGroup skillCommandGroup = new SkillCommandGroup();
    public EventDispatcher eventDispatcher = new EventDispatcher();
    public CreatureInfo creatureInfo = new CreatureInfo();
    public CreatureConfigVo creatureConfigVo;
    public CreatureNavInfo navInfo;
    public Point bornPoint;
    public float speed;
    protected CreatureMoveAction creatureMoveAction;
    protected CreatureTree treeMain;
    public GameObject flag;
    /// <summary>
    /// World-space destination set by SyncDestPoint. Vector3.zero means no destination, so a target
    /// exactly at the world origin is never approached.
    /// </summary>
    private Vector3 vecDestPos = Vector3.zero;

    /// <summary>
    /// Flag and elapsed time for the shader flash that StartShaderDynamic restarts.
    /// </summary>
    private bool isDynamic;
    private float startTime;
    /// <summary>
    /// Holds each renderer's shared materials from before it switched to the alpha shader in a
    /// forest cell, so they can be restored when the creature leaves the forest.
    /// </summary>
    private Dictionary<SkinnedMeshRenderer, Material[]> forestSharedMaterials = new Dictionary<SkinnedMeshRenderer, Material[]>();
    #region 逻辑关键步骤
    /// <summary>
    /// eBattleCamp must be set before calling, because the guard effect depends on it. Skills are
    /// added before the animation is set up. The bind_center child is made before InitAnim, so it
    /// is already in the hierarchy when the parts search for bind points.
    /// </summary>
    public virtual void Init(CreatureConfigVo cfgVo, GameObject go)
    {
        creatureConfigVo = cfgVo;
        // The object name joins id, name and uId with colons; for example id 7, name X and uId 3
        // give "7:X:3".
        go.name = creatureConfigVo.id + ":" + creatureConfigVo.name + ":" + uId;
        skillGroup.Init(this);
        buffGroup.Init(this);

        InitSkill();

        navInfo = go.AddComponent<CreatureNavInfo>();

        GameObject goRolePoint = new GameObject("bind_center");
        goRolePoint.transform.localPosition = new Vector3(0, creatureConfigVo.bodyHeight / 2f, 0);
        goRolePoint.transform.parent = go.transform;

        InitAnim(go);
        // DoIdle needs the parts created by InitAnim in order to play the idle clip.
        DoIdle();
        if (Game.Ins.isSim)
        {
            InitTreeSim(true);
            InitAttributeSim();
        }
        if (eBattleCamp == EBattleCamp.monster_guard)
        {
            BuffConfigVo buffCfg = ConfigManager.Ins.Get<BuffConfigVo>(30274);
            if (buffCfg != null) PlayEffect(buffCfg.effectPath, buffCfg.eBindPoint);
        }
        // Integer division drops the last five digits, so an id such as 51200123 gives 512. For
        // such ids, job 1, 2 or 3 selects which buff config's effect plays.
        if (creatureConfigVo.id / 100000 == 512)
        {
            BuffConfigVo buffCfg = null;
            if (creatureConfigVo.job == 1)
                buffCfg = ConfigManager.Ins.Get<BuffConfigVo>(30604);

            else if (creatureConfigVo.job == 2)
                buffCfg = ConfigManager.Ins.Get<BuffConfigVo>(30605);

            if (creatureConfigVo.job == 3)
                buffCfg = ConfigManager.Ins.Get<BuffConfigVo>(30603);
            if (buffCfg != null) PlayEffect(buffCfg.effectPath, buffCfg.eBindPoint);
        }
    }

    protected virtual void LoadModel()
    {
        // The pool loads the character bundle asynchronously and hands the asset to
        // LoadDelegateCreature.
        Singleton<MemPoolManager>.Ins.GetInstanceBundle(PathUtil.GetCharRelativePath(creatureConfigVo.res), LoadDelegateCreature);

    }

    void LoadDelegateCreature(string interim, UnityEngine.Object asset)
    {
        GameObject go = asset as GameObject;

        GameObject goChar;
        // A missing asset logs an error and uses the pool's default creature, so a bind_center
        // child and the idle state are still set up.
        if (go == null)
        {
            LogUtil.LogError_sys("CreateChar 加载模型资源失败---找不到 res : " + creatureConfigVo.res);
            goChar = Singleton<MemPoolManager>.Ins.GetDefaultCreature();
        }
        else
        {
            goChar = GameObject.Instantiate(go) as GameObject;
        }
        
        GameObject goRolePoint = new GameObject("bind_center");
        goRolePoint.transform.localPosition = new Vector3(0, creatureConfigVo.bodyHeight / 2f, 0);
        goRolePoint.transform.parent = goChar.transform;

        AddSubModel(AnimationEntity.Body, goChar);
        DoIdle();
    }

    /// <summary>
    ///  init 后的一些参数 --- 属性 和模拟
    /// </summary>
    public void InitAttribute(int curHp, int maxHp)
    {
        attributeGroup.AddAttribute(ECreatureAttributeType.HEALTH);
        SetHp(ECreatureAttributeBound.Max, maxHp);
        SetHp(ECreatureAttributeBound.Value, curHp);
    }

    public void SetHp(ECreatureAttributeBound type, int hp)
    {
        SetAttribute(ECreatureAttributeType.HEALTH, type, hp);
    }

    /// <summary>
    /// Adds health and attack with the group's default bounds and fixes speed at 3.
    /// </summary>
    protected virtual void InitAttributeSim()
    {
        attributeGroup.AddAttribute(ECreatureAttributeType.HEALTH);
        attributeGroup.AddAttribute(ECreatureAttributeType.ATK);

        speed = 3;
    }

    /// <summary>
    /// 行为树
    /// </summary>
    protected virtual void InitTreeSim(bool StartWhenEnabled)
    {
        treeMain = tf.gameObject.AddComponent<CreatureTree>();
        treeMain.Init(this);
        treeMain.PauseWhenDisabled = true;
        treeMain.StartWhenEnabled = StartWhenEnabled;
        treeMain.ExternalBehavior = Singleton<MemPoolManager>.Ins.GetBehaviorTree(this);
    }

    #endregion

    #region  仿真
    /// <summary>
    /// 执行逻辑
    /// </summary>
    /// <param name="at"></param>
    public void UseSkillSim(Attack at)
    {
        // Proceeds only when SkillUtil allows this creature to cast in simulation.
        if (SkillUtil.Ins.CanSkillSim(this))
        {
            UseSkillGroupSim(at);
        }
    }

    /// <summary>
    /// A skill the creature does not own, or one still cooling down, is dropped. For single-target
    /// skills, a Friend skill needs the target in the same battle camp, and any other camp setting
    /// needs it in a different camp. A null target passes this check. Around1 skills skip the range
    /// test. Any other skill that is out of range calls ImpPurse instead of being queued.
    /// </summary>
    private void UseSkillGroupSim(Attack at)
    {
        Skill skill = skillGroup.GetSkill(at.skillConfigVo.id);
        if (skill == null || skill.IsInCD()) { return; }

        SkillConfigVo vo = skill.skillConfigVo;

        Creature tar = null;
        if (vo.eSkillTargetType == ESkillTargetType.HandleObject)
        {
            tar = at.CreatureTarMustSim;
            if (tar != null)
            {
                if (vo.eSkillTargetCamp == ESkillTargetCamp.Friend)
                {
                    if (!BattleMgr.Ins.IsSameBattleCamp(this, tar))
                    {
                        return;
                    }
                }
                else
                {
                    if (BattleMgr.Ins.IsSameBattleCamp(this, tar))
                    {
                        return;
                    }
                }
            }
        }

        bool canReach;
        if (vo.eSkillTargetType == ESkillTargetType.Around1)
        {
            canReach = true;
        }
        else
        {
            canReach = SkillUtil.Ins.CanReach(vo.id, this, tar);
        }

        if (canReach)
        {
            AddCommandSkill(skill, at);
        }
        else
        {
            ImpPurse(vo.id, tar);
        }
    }

    /// <summary>
    /// Adds the delta to current health and lets the bound clamp it. For example, health 50 with
    /// delta -80 gives -30, which is stored as 0, and the creature then dies. City walls also
    /// report the old and new values to the battle mediator.
    /// </summary>
    public void ModifyHPSim(int deltaHP)
    {
        if (!Game.Ins.isSim) { return; }
        int borderLimit = attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);

        int clampHP = attributeGroup.SetAttribute(ECreatureAttributeType.HEALTH, borderLimit + deltaHP);

        if (this is CityWall)
        {
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().UpdateWallHp(borderLimit, clampHP);
        }

        if (IsDead())
        {
            DoDead();
        }
    }

    #endregion

    #region 技能组
    /// <summary>
    /// Registers every id in the config's listSkill, which CreatureConfigVo.Init has built.
    /// </summary>
    protected virtual void InitSkill()
    {
        skillGroup.AddSkill(creatureConfigVo.listSkill);
    }

    internal void CastSkill(Skill skill)
    {
        skillGroup.OnCast(skill);  //切换技能动作
    }

    /// <summary>
    /// Records the attack in the command group first, then queues the owned skill. An unknown skill
    /// id only logs an error.
    /// </summary>
    public void StartSkillAt(Attack at)
    {
        skillCommandGroup.StartSkillAt(at);
        Skill skill = skillGroup.GetSkill(at.skillConfigVo.id);
        if (skill != null)
        {
            AddCommandSkill(skill, at);
        }
        else
        {
            LogUtil.LogError_sys("StartSkillAt skill " + at.skillConfigVo.id + " c:" + creatureConfigVo.id + " " + creatureConfigVo.name);
        }
    }

    public void EndSkillAt(Attack at)
    {
        skillCommandGroup.EndSkillAt(at);
    }
    #endregion

    #region 状态刷新 --- buff 位置

    /// <summary>
    /// Each added buff first triggers any side effect tied to its id and is then added to the
    /// group. Removals run after all adds, each calling its matching cleanup before the buff is
    /// removed.
    /// </summary>
    internal void SyncBuff(List<int> addBuffs, List<int> removeBuffs)
    {
        int count = addBuffs.Count;
        int buffId;
        for (int i = 0; i < count; i++)
        {
            buffId = addBuffs[i];
            if (buffId == 30281)
                creatureInfo.ShowSkill(ESkillText.jixing);
            else if (buffId == 30291)
                creatureInfo.ShowSkill(ESkillText.chongfeng);
            else if (buffId == 30301)
                creatureInfo.ShowSkill(ESkillText.fangwei);
            else if (buffId == 30371)
                creatureInfo.ShowSkill(ESkillText.qishe);
            else if (buffId == 30273)
                creatureInfo.ShowSkill(ESkillText.immune);
            else if (buffId == 30504)
                BattleMgr.Ins.StartFireOil();
            else if (buffId == 30503)
                BattleMgr.Ins.StartSY();

            buffGroup.AddBuff(null, buffId);
        }


        count = removeBuffs.Count;
        for (int i = 0; i < count; i++)
        {
            buffId = removeBuffs[i];
            if (buffId == 30504)
                BattleMgr.Ins.HideCurSceneFireOil();
            else if (buffId == 30503)
                BattleMgr.Ins.StopSY();


            buffGroup.RemoveBuff(buffId);
        }
    }

    internal void SyncDestPoint(Point pos)
    {
        // Converted to world space once; UpdateCheckMove then walks toward it every frame.
        vecDestPos = Singleton<MapManager>.Ins.ChangePointTo3D(pos);
    }
    #endregion

    #region HUD
    public virtual void CreateHud(HurtVo hurtVo, Creature creatureFire)
    {
        creatureInfo.EnqueueHud(hurtVo, creatureFire);
    }
    #endregion

    #region 辅助逻辑

    /// <summary>
    /// 添加技能
    /// </summary>
    private void AddCommandSkill(Skill skill, Attack at)
    {
        at.SetCreatureFire = this;
        skillCommandGroup.AddCommand(skill, at);
    }

    /// <summary>
    /// Does nothing in this base version; overrides can react to an out-of-range skill.
    /// </summary>
    public virtual void ImpPurse(int skillId, Creature tar)
    {
        /* Ignore */
    }

    void CheckMoveUpdateSync(float deltaTime)
    {
        // Synced movement runs only outside simulation and only while the creature is alive.
        if (Game.Ins.isSim || IsDead()) { return; }
        UpdateCheckMove(deltaTime);
    }

    void UpdateCheckMove(float deltaTime)
    {
        // Movement stops once within 0.2 units. Each frame moves at most speed × deltaTime, so
        // speed 3 at 0.02 s moves 0.06 units.
        if (vecDestPos != Vector3.zero && Vector3.Distance(this.Position, vecDestPos) > 0.2f)
        {
            float maxDistanceDelta = speed * deltaTime;
            Position = Vector3.MoveTowards(Position, vecDestPos, maxDistanceDelta);
            // The creature turns to face the destination only while in the move state.
            if (IsCreatureStateType(CreatureStateType.move))
            {
                Vector3 dir = vecDestPos - Position;
                NavigationUtil.TurnTo(this, dir);
            }
            // Updates the current grid cell, which may switch forest transparency, and mirrors the
            // destination cell into navInfo.
            SetCurPoint(Singleton<MapManager>.Ins.Change3DToPoint(Position));
            navInfo.destPoint = Singleton<MapManager>.Ins.Change3DToPoint(vecDestPos);
        }
    }

    /// <summary>
    /// Does nothing unless the grid cell actually changes.
    /// </summary>
    public void SetCurPoint(Point point)
    {
        if (navInfo.currentPoint != point)
        {
            navInfo.currentPoint = point;

            ECellType type = Singleton<MapManager>.Ins.GetPointCellType(point);
            if (type == ECellType.forest)
            {
                SkinnedMeshRenderer[] renderers = tf.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer smr in renderers)
                {
                    // Shared materials are saved only the first time, before the material
                    // accessors create per-renderer copies, so the saved set stays the original
                    // one.
                    if (!forestSharedMaterials.ContainsKey(smr)) forestSharedMaterials[smr] = smr.sharedMaterials;
                    // The material property gives the renderer its own copy, so this shader change
                    // does not reach other users of the shared material.
                    smr.material.shader = Singleton<ShaderManager>.Ins.alphaShade;
                    foreach (Material material in smr.materials)
                    {
                        material.SetFloat("_Alpha", 0.5f);
                    }
                }
            }
            else
            {
                SkinnedMeshRenderer[] renderers = tf.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer smr in renderers)
                {
                    Material[] shared;
                    // Puts back the saved shared materials and forgets the entry. Alpha is then
                    // set to 1 on whatever shared materials the renderer holds.
                    if (forestSharedMaterials.TryGetValue(smr, out shared))
                    {
                        smr.sharedMaterials = shared;
                        forestSharedMaterials.Remove(smr);
                    }
                    foreach (Material material in smr.sharedMaterials)
                    {
                        material.SetFloat("_Alpha", 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// --- 在mapManager初始化完成后调用
    /// </summary>
    public bool StartMove()
    {
        // Returns false outside simulation; otherwise it returns the collision manager's verdict
        // for this creature.
        if (!Game.Ins.isSim) { return false; }

        if (CollideMgr.Ins.CanMovePosition(this))
        {
            return true;
        }

        return false;
    }

    public void StopNavigation()
    {
        // Snaps the position to the world point of the current cell. Clear resets the path and
        // next points but keeps the current and destination cells.
        this.Position = Singleton<MapManager>.Ins.ChangePointTo3D(navInfo.currentPoint);
        navInfo.Clear();
    }

    public virtual Vector3 GetHitPosition(Vector3 pos)
    {
        return Position;
    }

    public virtual Vector3 GetAtkPosition(Vector3 pos)
    {
        return Position;
    }


    /// <summary>
    /// The pos argument is unused in this base version.
    /// </summary>
    public virtual Vector3 GetAtkPositionBind(EBindPoint eBindPoint, Vector3 pos)
    {
        return GetPositionBind(eBindPoint);
    }

    /// <summary>
    /// The pos argument is unused in this base version.
    /// </summary>
    public virtual Vector3 GetHitPositionBind(EBindPoint eBindPoint, Vector3 pos)
    {
        return GetPositionBind(eBindPoint);
    }

    private Vector3 GetPositionBind(EBindPoint eBindPoint)
    {
        Transform transform = GetBindPointTransform(eBindPoint);
        // Vector3.zero is returned only when the bind-point lookup and its root fallback both give
        // null.
        if (transform == null) return Vector3.zero;

        return transform.position;
    }

    public bool CanMove()
    {
        // Only the idle and move states allow movement.
        if (IsCreatureStateType(CreatureStateType.idle)
           || IsCreatureStateType(CreatureStateType.move))
        {
            return true;
        }

        return false;
    }
    #endregion

    #region 状态
    protected virtual bool IsDead()
    {
        // Dead once removal is requested or health reads 0. A missing health attribute also reads
        // 0, after GetAttribute logs an error.
        bool isDead = isRemove || attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH) == 0;
        return isDead;
    }

    public bool IsAlive()
    {
        return !IsDead();
    }

    public virtual void DoClear()
    {
        // Stops the current skill, resets cooldowns, disables buffs and empties the command queue,
        // then forces the dead state even if already dead.
        skillGroup.BreakCur(false);
        skillGroup.ResetAllCD();
        buffGroup.SetEnable(false);
        skillCommandGroup.Clear();
        ChangeFSM(CreatureStateType.dead);

        if (creatureSpriteView != null)
        {
            ComponentManager.Ins.RemoveComponentView(creatureSpriteView);
            creatureSpriteView = null;
        }

        creatureInfo.Clear();

        if (creatureConfigVo.mon_type == 11)
        {
            BattleMgr.Ins.ShowSpeBase(location, true);
        }

    }
    /// <summary>
    /// Sets isRemove, which makes IsDead true and IsRemove report the request.
    /// </summary>
    protected void TimerDoClear(object[] args)
    {
        isRemove = true;
    }
    /// <summary>
    /// 死亡播放逻辑
    /// </summary>
    public virtual void DoDead()
    {
        // Runs only once, because a repeat call finds the dead state and returns.
        if (IsCreatureStateType(CreatureStateType.dead)) { return; }
        ChangeFSM(CreatureStateType.dead);
        // Buffs and effects are released before the death effect is added, so only the death
        // effect remains on the creature.
        buffGroup.Release();
        effectGroup.Release();
        PlayAnimatorFade(EAnimationName.Death);
        if (!string.IsNullOrEmpty(creatureConfigVo.dead_effect))
        {
            PlayEffect(creatureConfigVo.dead_effect, EBindPoint.center);
        }
        TimerMgr.Ins.AddTimer(TimerDoDead, 3f, TimerMgr.eTaskType.OneTime);
        if (flag != null)
        {
            UnityEngine.Object.Destroy(flag);
        }
    }
    void TimerDoDead(object[] args)
    {
        DoClear();
    }

    /// <summary>
    /// Returns to idle and re-enables the buffs that DoClear disabled; health is not restored here.
    /// </summary>
    public virtual void DoRelive()
    {
        DoIdle();
        buffGroup.SetEnable(true);
    }

    public void DoMove()
    {
        if (!IsCreatureStateType(CreatureStateType.move))
        {
            // Plays the run clip at speed 0.55 with the standard 0.2 s fade, only on entering the
            // move state.
            PlayAnimatorFade(EAnimationName.Run, 0.55f);
            ChangeFSM(CreatureStateType.move);
        }
    }


    public void DoStun()
    {
        DoRepulse(Vector3.zero);
    }

    public virtual void DoRepulse(Vector3 dir)
    {
        // A creature that is already stunned is left alone. Otherwise queued commands and the
        // current skill are cleared. The stun task is looked up only in simulation, the only mode
        // in which Init creates treeMain.
        if (!IsCreatureStateType(CreatureStateType.stun))
        {
            skillCommandGroup.Clear();
            skillGroup.BreakCur(false);
            if (Game.Ins.isSim)
            {
                CreatureStunAction action = treeMain.FindTask<CreatureStunAction>();
                action.StartAnimation(dir);
            }
        }
    }

    private FSM fsm = new FSM();

    /// <summary>
    /// 切换状态
    /// </summary>
    public void ChangeFSM(CreatureStateType type)
    {
        fsm.ChangeState(type);
    }

    /// <summary>
    /// 对比状态
    /// </summary>
    public bool IsCreatureStateType(CreatureStateType type)
    {
        return fsm.IsCreatureStateType(type);
    }

    /// <summary>
    /// 被眩晕打断行为  模拟用 
    /// </summary>
    public void DoCanMoveAndSkillSim()
    {
        // Leaves the stun state by going idle; other states are not touched.
        if (IsCreatureStateType(CreatureStateType.stun))
        {
            DoIdle();
        }
    }

    /// <summary>
    /// 内部调用 + 技能执行引用
    /// </summary>
    public virtual void DoCast()
    {
        ChangeFSM(CreatureStateType.cast);
    }

    public void DoIdleNoAnim()
    {
        // Changes the state without playing a clip, unlike DoIdle.
        ChangeFSM(CreatureStateType.idle);
    }

    public virtual void DoIdle()
    {
        // The idle clip plays only when entering idle, so a repeat call does not restart it.
        if (!IsCreatureStateType(CreatureStateType.idle))
        {
            PlayAnimatorFade(EAnimationName.Idle);
            ChangeFSM(CreatureStateType.idle);
        }
    }
    #endregion

    #region 更新
    public override void Update(float deltaTime)
    {
        // The base update plays pending clips and ticks effects first. Events are dispatched
        // before skills update, buffs tick only during battle, and commands are processed before
        // movement.
        base.Update(deltaTime);

        eventDispatcher.Dispatch();

        skillGroup.Update(deltaTime);

        creatureInfo.Update(deltaTime);

        if (MediatorManager.Ins.isBattle)
        {
            buffGroup.Update(deltaTime);
            if (treeMain != null) treeMain.EnableBehavior();
        }
        else
        {
            if (treeMain != null) treeMain.DisableBehavior(true);
        }

        skillCommandGroup.ProcessCommand();

        CheckMoveUpdateSync(deltaTime);

        if (creatureSpriteView != null && creatureSpriteView.go != null)
        {
            // Maps the 3D position to the minimap by scaling it and negating y: 2D (10, 4) at
            // scale 2 gives local (20, -8, 0).
            Vector2 pos2d = Singleton<MapManager>.Ins.Change3DTo2D(Position);
            pos2d = pos2d * Singleton<MapManager>.Ins.smallMapScale;
            creatureSpriteView.go.transform.localPosition = new Vector3(pos2d.x, -pos2d.y, 0);
            creatureSpriteView.sp_creature_sprite.SetActive(true);
        }
    }

    public override void ForceRemove()
    {
        // Clears the game state before the base Release destroys the object.
        DoClear();
        Release();
    }

    public void BindMonsterSprite(ComponentCreatureSpriteView view)
    {
        creatureSpriteView = view;
    }

    /// <summary>
    /// A Value write goes through the group, which clamps it and ignores missing types. Min and Max
    /// change the bounds without reclamping the current value. Any other bound sets the value
    /// through the bound's clamp, and a missing type is skipped.
    /// </summary>
    public void SetAttribute(ECreatureAttributeType attrType, ECreatureAttributeBound boundType, int value)
    {
        if (boundType == ECreatureAttributeBound.Value)
        {
            attributeGroup.SetAttribute(attrType, value);
        }
        else
        {
            BoundAttribute ba = attributeGroup.GetBoundAttribute(attrType);
            if (ba != null)
            {
                if (boundType == ECreatureAttributeBound.Min)
                {
                    ba.Min = value;
                }
                else if (boundType == ECreatureAttributeBound.Max)
                {
                    ba.Max = value;
                }
                else
                {
                    ba.Attribute = value;
                }
            }
        }
    }

    private void UpdateShaderDynamic(float deltaTime)
    {
        if (isDynamic)
        {
            float shader_p = 0f;
            if (startTime < 0.1f)
            {
                startTime += deltaTime;
                shader_p = startTime * 2;
                shader_p = shader_p > 1 ? 1 : shader_p;
            }
            else if (startTime < 0.2f)
            {
                startTime += deltaTime;
                shader_p = (startTime - 0.2f) * 2;
                shader_p = shader_p < 0 ? 0 : shader_p;
            }
            else
            {
                isDynamic = false;
                startTime = 0;
                shader_p = 0;
            }
            ChangeShader(shader_p);
        }
    }

    /// <summary>
    /// A p of 0 passes black and white colors; any other p passes red and light red, together with
    /// p.
    /// </summary>
    public void ChangeShader(float p)
    {
        if (p == 0f)
        {
            Game3dUtil.ChangeShader(new Color(0, 0, 0), new Color(1, 1, 1), this.Transform, p);
        }
        else
        {
            Game3dUtil.ChangeShader(new Color(1, 0, 0), new Color(1, 0.5019608f, 0.5019608f), this.Transform, p);
        }
    }

    /// <summary>
    /// Restarts the flash timer from zero.
    /// </summary>
    public void StartShaderDynamic()
    {
        isDynamic = true;
        startTime = 0f;
    }
    #endregion
}
