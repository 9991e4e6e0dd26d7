/*
 * Builds and runs unit skills for a battle simulation. SkillFactory turns a skill id into a Skill
 * object chosen by the configured skill type, builds action sequences from the skill's list of
 * action ids, and creates missiles that it registers with the battlefield. SkillGroup holds one
 * creature's skills by id, ticks them every frame, and remembers the skill being cast so a move
 * can break it. SkillUtil supplies grid distance, range, cooldown and target-priority checks,
 * which are used to choose a path to a target and then a skill. Each Skill subclass is a state
 * machine: it ticks the action sequence for its current stage, fires once when that sequence
 * reports its hit point, and ends through BreakCast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A stateless singleton reached through Ins. The constructor is public, so other instances can
/// exist, but they hold no state either.
/// </summary>
public class SkillFactory
    {
        public static readonly SkillFactory Ins = new SkillFactory();

        public SkillFactory()
        {
        }

        /// <summary>
        /// Looks up the skill config by id and picks the class from eSkillType: Active gives
        /// DirectCastSkill, Passive gives PassiveSkill and NumRow gives NumRowSkill. A missing
        /// config or an unmapped type is logged and returns null, so callers must check for null.
        /// No other Skill subclass in this document is produced by this switch.
        /// </summary>
        public Skill CreateSkill(int skillId, Creature owner)
        {
            Skill skill = null;

            var config = ConfigManager.Ins.Get<SkillConfigVo>(skillId);
            if (config != null)
            {
                switch (config.eSkillType)
                {
                    case ESkillType.Active:
                        skill = new DirectCastSkill();
                        break;
                    case ESkillType.Passive:
                        skill = new PassiveSkill();
                        break;
                    case ESkillType.NumRow:
                        skill = new NumRowSkill();
                        break;
                    default:
                        LogUtil.LogError_sys("error eSkillType " + skillId);
                        return null;
                }
            }
            else
            {
                LogUtil.Log_sys("Failed to find config info for skill id " + skillId);
                return null;
            }

            // The id and owner are handed to the skill here, before any caller receives it.
            skill.InitSkill(skillId, owner);

            return skill;
        }

        /// <summary>
        /// 构建动作时间轴
        /// </summary>
        /// <param name="skillConfigVo">技能表</param>
        /// <param name="owner">施放者</param>
        /// <returns></returns>
        public ActionSequence CreateActionSequence(SkillConfigVo skillConfigVo, Creature owner, int actionIndex = 0)
        {
            // The result holds at most one action: the one whose id sits at position actionIndex
            // in listAction. For example, with listAction [a, b, c], index 2 gives a sequence
            // holding c, while index 3 gives an empty sequence with no log. The multi-stage skills
            // below call this with indices 0, 1 and 2, one call per stage.
            ActionSequence actionSequence = new ActionSequence();

            ActionConfigVo actionConfigVo;
            if (skillConfigVo.listAction.Count > actionIndex)
            {
                int m_ActionId = skillConfigVo.listAction[actionIndex];
                actionConfigVo = ConfigManager.Ins.Get<ActionConfigVo>(m_ActionId);
            }
            else
            {
                return actionSequence;
            }

            if (actionConfigVo != null)
            {
                var action = CreateAction(actionConfigVo, owner);
                // The action's duration is always replaced by the skill's duration, whatever the
                // action config holds.
                action.duration = skillConfigVo.duration;
                actionSequence.AddAction(action);

            }
            else
            {
                LogUtil.LogError_sys("ActionConfigVo null skillConfigVo.id:" + skillConfigVo.id + " Creature:" + owner);
            }

            return actionSequence;
        }

        /// <summary>
        /// Builds one single-action sequence per action id, in list order. Ids with no config are
        /// skipped without a log, so the list can be shorter than listAction; ComboSkill uses this
        /// list's count as its number of stages.
        /// </summary>
        public List<ActionSequence> CreateActionSequenceList(SkillConfigVo skillConfigVo, Creature owner)
        {
            List<ActionSequence> list = new List<ActionSequence>();
            ActionSequence actionSequence;
            for (int i = 0; i < skillConfigVo.listAction.Count; i++)
            {
                int m_ActionId = skillConfigVo.listAction[i];
                ActionConfigVo actionConfigVo = ConfigManager.Ins.Get<ActionConfigVo>(m_ActionId);
                if (actionConfigVo != null)
                {
                    actionSequence = new ActionSequence();
                    var action = CreateAction(actionConfigVo, owner);
                    action.duration = skillConfigVo.duration;
                    actionSequence.AddAction(action);
                    list.Add(actionSequence);
                }
            }
            return list;
        }

        private PerformerAction CreateAction(ActionConfigVo vo, Creature actionOwner)
        {
            // Every action is built as a DirectCastAction, whatever its config says.
            PerformerAction action = new DirectCastAction();
            action.Init(vo, actionOwner);
            return action;
        }


        /// <summary>
        /// Maps a hurt message onto a HurtVo: targetBid becomes targetUid, and the integer hurtType
        /// is cast directly to EHurtType.
        /// </summary>
        internal HurtVo CreateHurtVo(SkillHurtMessageVo skillHurt, bool isDirectHurt = false)
        {
            return new HurtVo()
            {
                targetUid = skillHurt.targetBid,
                damage = skillHurt.damage,
                eHurtType = (EHurtType)skillHurt.hurtType,
                hurtNum = skillHurt.hurtNum,
                isDirectHurt = isDirectHurt,
            };
        }

        /// <summary>
        /// Picks the missile class from its navigation type, and any type not listed falls back to
        /// LockDirectMissile, the same class Direct uses. The missile is initialised and added to
        /// the battlefield before it is returned, so the caller only needs to attach hurt data and
        /// fire it.
        /// </summary>
        internal Missile CreateMissile(MissileConfigVo vo)
        {
            Missile m;
            switch (vo.eMissileNavType)
            {
                case EMissileNavType.SingleLockParabola:
                    m = new SingleLockParabolaMissile();
                    break;
                case EMissileNavType.Direct:
                    m = new LockDirectMissile();
                    break;
                case EMissileNavType.SingleLockLine:
                    m = new SingleLockLineMissile();
                    break;
                case EMissileNavType.AoeLine:
                    m = new AoeLineMissile();
                    break;
                case EMissileNavType.SingleLockLineSwitch:
                    m = new SingleLockLineSwitchMissile();
                    break;

                case EMissileNavType.SingleLockParabolaTime:
                    m = new SingleLockParabolaTimeMissile();
                    break;
                default:
                    m = new LockDirectMissile();
                    break;
            }

            m.Init(vo);
            Battlefield.Ins.AddEntity(m);

            return m;
        }
    }
/// <summary>
/// Holds one creature's skills keyed by skill id. Init must run before AddSkill, because the owner
/// stored there is passed to the factory for every skill it builds.
/// </summary>
public class SkillGroup
{
	private Creature owner;
	/// <summary>
	/// Holds at most one skill per id; a second add of the same id is logged and dropped.
	/// </summary>
	private Dictionary<int,Skill> dicId_Skill=new Dictionary<int,Skill>();

    // 当前施放的技能
    private Skill skillCur;
    // 是否正在施放技能
    public bool isCasting;

	public SkillGroup()
	{
	}

	public void Init(Creature owner)
	{
		this.owner=owner;
	}
	public void AddSkill(int skillId)
	{
        // The factory runs before the duplicate check, so a repeated id still builds and
        // initialises a skill object that is then thrown away.
        Skill skill = SkillFactory.Ins.CreateSkill(skillId, owner);
        if (skill == null)
        {
            return;
        }
		if(dicId_Skill.ContainsKey(skillId))
		{
			LogUtil.LogError_sys("AddSkill 重复 id. id = "+skillId);
		}
		else
		{
			dicId_Skill.Add(skillId,skill);
		}
	}

    /// <summary>
    /// 添加多个技能
    /// </summary>
    /// <param name="skillIds"></param>
    public void AddSkill(List<int> skillIds)
    {
        // Adds the ids in list order. An id that fails lookup or repeats is skipped on its own,
        // and the loop carries on with the rest.
        for (int i = 0; i < skillIds.Count; i++)
        {
            int skillId = skillIds[i];
            AddSkill(skillId);
        }
    }

    /// <summary>
    /// Returns null for an unknown id; IsCd treats that null as a skill still in cooldown.
    /// </summary>
    public Skill GetSkill(int skillID)
    {
        if (dicId_Skill.ContainsKey(skillID))
        {
            return dicId_Skill[skillID];
        }
        else
        {
            return null;
        }
    }

	public void Update(float deltaTime)
	{
		// Ticks every skill once per frame. A skill's Update must not add or remove skills from
		// this group, because changing a Dictionary while enumerating it throws.
		foreach(Skill skill in dicId_Skill.Values)
		{
			if(skill!=null)
			{
				skill.Update(deltaTime);
			}
		}
	}

    internal void ClearSkillCur()
    {
        // Clears only the reference to the current skill; isCasting keeps its value.
        skillCur = null;
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    /// <param name="skill"></param>
    public void OnCast(Skill skill)
    {
        // No method of SkillGroup ever sets isCasting back to false.
        isCasting = true;
        // skillCur is recorded before the skill is told it is cast, so BreakCur can already reach
        // it while OnCast runs.
        skillCur = skill;
        // 通知技能
        skill.OnCast();
    }

    /// <summary>
    /// 移动中断技能
    /// </summary>
    public void BreakCur(bool isDoIdle)
    {
        // Does nothing when no skill has been recorded; isDoIdle is passed unchanged to the
        // skill's BreakCast.
        if (skillCur != null)
        {
            skillCur.BreakCast(isDoIdle);
        }
    }

    public void ResetAllCD()
    {
        // Resets cooldowns only in simulation mode; in any other mode the call does nothing.
        if (Game.Ins.isSim)
        {
            foreach (Skill skill in dicId_Skill.Values)
            {
                skill.ResetCD();
            }
        }
    }
}
/// <summary>
/// A singleton of distance, range, cooldown and AI choice helpers. All distances here are counted
/// in grid cells.
/// </summary>
public class SkillUtil
{
    public static readonly SkillUtil Ins = new SkillUtil();
    /// <summary>
    /// The dividing line between near and far, in grid cells. IsLongSkill counts maxDis &gt;= 4 as
    /// long and IsNear counts distance &lt; 4 as near, so a skill with maxDis 4 is long while a
    /// distance of exactly 4 is not near.
    /// </summary>
    private const float LONG = 4f;

    public const int Buff_SuperArmor = 1005;


    // 优先判断距离后是否能释放技能

    internal bool IsNextTo(Creature cFire, Creature cTar)
    {
        // Compares the distance with the range of the creature's first listed skill. If the
        // creature has no skills, or that range is not positive, it must be within 1 cell.
        // Example: with a first-skill maxDis of 3, a distance of 3 passes and 4 fails.
        float distance = Distance(cFire, cTar);

        float dis = GetMinAttDis(cFire.creatureConfigVo);

        if (dis > 0)
        {
            return distance <= dis;
        }
        else
        {
            return distance <= 1;
        }
    }


    public int Distance(Creature cFire, Creature cTar)
    {
        // A null target gives distance 0, which passes every range check.
        if (cTar == null)
        {
            return 0;
        }

        if (cTar is CityWall)
        {
            // For a wall target, the distance runs from the attacker's current cell to the cell of
            // the hit position the wall computes from the attacker's position, not to the wall's
            // own navigation cell.
            Point pTar = (Singleton<MapManager>.Ins).Change3DToPoint(cTar.GetHitPosition(cFire.Position));
            return Distance(cFire.navInfo.currentPoint, pTar);
        }
        else if (cFire is CityWall)
        {
            // The mirror case: a wall attacker is measured from the attack position it computes
            // from the target, converted to a cell, to the target's current cell.
            Point pFire = (Singleton<MapManager>.Ins).Change3DToPoint(cFire.GetAtkPosition(cTar.Position));
            return Distance(cTar.navInfo.currentPoint, pFire);
        }
        else
        {
            return Distance(cFire.navInfo.currentPoint, cTar.navInfo.currentPoint);
        }
    }

    internal Attack CreateAt(int skillId)
    {
        // Always returns a new Attack. When the config is missing, the error is logged and
        // skillConfigVo is left unset on the returned object.
        Attack attack = new Attack();
        SkillConfigVo skillConfigVo = ConfigManager.Ins.Get<SkillConfigVo>(skillId);
        if (skillConfigVo == null)
        {
            LogUtil.LogError_sys("skillConfigVo null error id:" + skillId);
        }
        else
        {
            attack.skillConfigVo = skillConfigVo;
        }
        return attack;
    }

    /// <summary>
    /// Chebyshev distance: a diagonal step counts as one cell. Example: from (2,3) to (5,4) gives
    /// max(3,1) = 3.
    /// </summary>
    private int Distance(Point a, Point b)
    {
        int num = System.Math.Abs(a.x - b.x);
        int num2 = System.Math.Abs(a.y - b.y);
        return System.Math.Max(num, num2);
    }

    // 获取最近攻击距离
    // 一个技能，不算近战
    private float GetMinAttDis(CreatureConfigVo creatureConfigVo)
    {
        // Only the first entry of listSkill is read, and its maxDis is returned. A creature with
        // no skills yields 0, which IsNextTo then treats as melee range.
        if (creatureConfigVo.listSkill.Count > 0)
        {
            SkillConfigVo skillConfigVo = ConfigManager.Ins.Get<SkillConfigVo>(creatureConfigVo.listSkill[0]);
            return skillConfigVo.maxDis;
        }

        return 0;
    }

    // 能否攻击到目标
    internal bool CanReach(int id, Creature cFire, Creature cTar)
    {
        // The check is inclusive, so a distance equal to maxDis counts as reachable.
        float distance = Distance(cFire, cTar);

        SkillConfigVo config = ConfigManager.Ins.Get<SkillConfigVo>(id);

        return distance <= config.maxDis;
    }

    // 是否cd中
    public bool IsCd(Creature c, int id)
    {
        // A skill the creature does not have is reported as cooling down, so selection never picks
        // it.
        var skill = c.skillGroup.GetSkill(id);
        if (skill == null)
        {
            return true;
        }

        // A skill is ready only once leftCD has dropped to 0 or below.
        return skill.leftCD > 0;
    }

    public bool IsLongSkill(SkillConfigVo skillConfigVo)
    {
        return skillConfigVo.maxDis >= LONG;
    }

    public float GetBuffRate(int id)
    {
        // Follows the skill config to its buff config and returns that buff's rate.
        SkillConfigVo skillConfigVo = ConfigManager.Ins.Get<SkillConfigVo>(id);
        BuffConfigVo buffConfigVo = ConfigManager.Ins.Get<BuffConfigVo>(skillConfigVo.buff);

        return buffConfigVo.rate;
    }

    /// <summary>
    /// 朝向目标,如果目标为null，则不转向
    /// </summary>
    /// <param name="at"></param>
    public void TurnToTarget(Creature creatureFire, Attack at)
    {
        // 攻城器械不用转向
        if (creatureFire is CityWall)
        {
            return;
        }

        Vector3 vecFoward = Vector3.zero;

        // Without a required target the creature keeps its current facing.
        Creature creatureTarget = at.CreatureTarMust;
        if (creatureTarget != null)
        {
            vecFoward = creatureTarget.GetHitPosition(creatureFire.Position) - creatureFire.Position;
        }
        else
        {
            return;
        }

        // The height difference is dropped so the creature only turns about the vertical axis and
        // never tilts.
        vecFoward.y = 0;

        // LookRotation needs a non-zero direction, so a hit point straight above or exactly at the
        // creature's position leaves the rotation unchanged.
        if (vecFoward != Vector3.zero)
        {
            creatureFire.Rotation = Quaternion.LookRotation(vecFoward, Vector3.up);
        }
    }


    public bool CanSkillSim(Creature c)
    {
        // In simulation, only an idle or moving creature may start a skill.
        bool can = c.IsCreatureStateType(CreatureStateType.idle) || c.IsCreatureStateType(CreatureStateType.move);

        return can;
    }

    public bool CanSkill(Creature c)
    {
        // A looser check than CanSkillSim: any state except cast allows a skill.
        return !c.IsCreatureStateType(CreatureStateType.cast);
    }

    internal void GetAlertTar(BehaviorDesigner.Runtime.Tasks.CreatureMoveAction ac)
    {
        // Outside simulation mode this leaves the move action untouched, including its cTar.
        if (!Game.Ins.isSim)
        {
            return;
        }

        ChangeTar(ac);
    }

    private void ChangeTar(BehaviorDesigner.Runtime.Tasks.CreatureMoveAction ac)
    {
        // Scores every creature the battlefield returns for this creature, sorts the scores, then
        // tries targets in the sorted order. The first target that A* can reach becomes cTar, and
        // that path is stored on the creature.
        List<Creature> list = Battlefield.Ins.GetCampListCreatures(ac.creature);
        List<ComparePriorityVo> l = new List<ComparePriorityVo>();
        foreach (Creature cTar in list)
        {
            ComparePriorityVo vo = new ComparePriorityVo();
            vo.fire = ac.creature;
            vo.target = cTar;
            vo.priority = GetPriority(ac.creature, cTar);
            l.Add(vo);
        }

        // 排序
        SortUtil.Sort(l);

        // 寻找可以走到的路径
        foreach (ComparePriorityVo vo in l)
        {
            Vector3 v = vo.target.GetHitPosition(ac.creature.Position);
            // destPoint is overwritten on every attempt, so when every target fails it is left
            // pointing at the last target tried.
            ac.creature.navInfo.destPoint = (Singleton<MapManager>.Ins).Change3DToPoint(v);
            List<Point> list2 = Singleton<AStarNavigation>.Ins.FindInteractiveAStarPath(ac.creature);
            if (list2 != null)
            {
                ac.creature.navInfo.path = list2;
                ac.cTar = vo.target;
                return;
            }
        }

        // No reachable target clears cTar, while the last attempted path stays unchanged.
        ac.cTar = null;
    }

    private int GetPriority(Creature fire, Creature target)
    {
        // Siege carts (che) use the ram scoring; every other army type uses the spearman scoring.
        EArmyType type = fire.creatureConfigVo.eArmyType;
        switch (type)
        {
            case EArmyType.che:
                return GetRamPriority(fire, target);
            default:
                return GetSpearmanPriority(fire, target);
        }

    }

    /// <summary>
    /// 优先攻城
    /// </summary>
    /// <param name="fire"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    private int GetRamPriority(Creature fire, Creature target)
    {
        // 城墙按当前距离
        int priority = Distance(fire, target);
        // For a ram, a wall (chengqiang) scores its grid distance and any other creature scores a
        // fixed 100. Example: a wall 7 cells away scores 7 and a soldier 2 cells away scores 100.
        if (target.creatureConfigVo.eArmyType != EArmyType.chengqiang)
        {
            priority = 100;
        }

        return priority;
    }

    private int GetSpearmanPriority(Creature fire, Creature target)
    {
        // 非城墙按当前距离
        int priority = Distance(fire, target);
        // The opposite of the ram rule: a wall scores a fixed 100 and any other creature scores
        // its grid distance. Example: a soldier 3 cells away scores 3.
        if (target.creatureConfigVo.eArmyType == EArmyType.chengqiang)
        {
            priority = 100;
        }

        return priority;
    }

    private bool IsNear(Creature cFire, Creature cTar)
    {
        float distance = Distance(cFire, cTar);
        // The test is strict, so a target exactly LONG cells away is not near.
        return distance < LONG;
    }

    /// <summary>
    /// 选择技能
    /// 寻找合适的攻击技能
    /// 找到满足距离技能,
    /// 短距优先
    /// 找到伤害最高的技能
    /// </summary>
    public int SelectSkill(Creature c, Creature cTar)
    {
        // 是否近战
        float distance = Distance(c, cTar);
        // RemoveCdAndReach returns at most one id, the creature's configured skillId, so the
        // result is that id or 0. The comparison loops below only change the choice when the list
        // holds two or more ids.
        bool isNear = IsNear(c, cTar);
        List<int> listReach = RemoveCdAndReach(c, distance);
        int selectId;
        int count = listReach.Count;
        if (count > 0)
        {
            selectId = listReach[0];
        }
        else
        {
            return 0;
        }

        // When near, a short-range candidate replaces a long-range pick (far_near), and a long
        // candidate never replaces a short pick (near_far). When both are the same kind, the one
        // with the higher damage rate wins. Example: the pick is long skill A and the candidate is
        // short skill B, so B becomes the pick whatever their damage.
        if (isNear)
        {
            for (int i = 1; i < count; i++)
            {
                int idTemp = listReach[i];
                var ret = IsNearFirst(selectId, idTemp);
                if (ret == ESkillProi.far_near)
                {
                    selectId = idTemp;
                }
                else if (ret == ESkillProi.near_far)
                {
                    continue;
                }
                else if (IsPower(selectId, idTemp))
                {
                    selectId = idTemp;
                }
            }
        }
        else
        {
            // When not near, range is ignored and only a strictly higher damage rate replaces the
            // pick, so on a tie the earlier id stays.
            for (int i = 1; i < count; i++)
            {
                int idTemp = listReach[i];
                if (IsPower(selectId, idTemp))
                {
                    selectId = idTemp;
                }
            }
        }

        return selectId;
    }

    /// <summary>
    /// 是否释放更强的技能
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool IsPower(int skillId, int id)
    {
        // Strictly greater, so equal damage rates keep the skill already selected.
        if (SkillData.Ins.GetDamageRate(id) > SkillData.Ins.GetDamageRate(skillId))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The result of comparing the current pick, which comes first, with a candidate by range
    /// class. far_near means the pick is long-range and the candidate is short-range.
    /// </summary>
    private enum ESkillProi
    {
        same,
        far_near,
        near_far,
    }

    /// <summary>
    /// 近战优先处理逻辑
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="id"></param>
    /// <returns>far_near 时 id 为近战技能，具有优先级</returns>
    private ESkillProi IsNearFirst(int skillId, int id)
    {
        SkillConfigVo configSelect = ConfigManager.Ins.Get<SkillConfigVo>(skillId);
        SkillConfigVo configTemp = ConfigManager.Ins.Get<SkillConfigVo>(id);

        // Both skills are sorted into long or short by IsLongSkill; a result of same means both
        // fall on the same side of LONG.
        if (IsLongSkill(configSelect))
        {
            if (!IsLongSkill(configTemp))
            {
                return ESkillProi.far_near;
            }
            else
            {
                return ESkillProi.same;
            }
        }
        else
        {
            if (IsLongSkill(configTemp))
            {
                return ESkillProi.near_far;
            }
            else
            {
                return ESkillProi.same;
            }
        }
    }

    private List<int> RemoveCdAndReach(Creature c, float dis)
    {
        List<int> ret = new List<int>();

        // Only the creature's single configured skillId is checked; the ids in listSkill are not
        // considered. The skill is kept when it is not cooling down and its range reaches dis.
        if (!IsCd(c, c.creatureConfigVo.skillId) && IsReach(ConfigManager.Ins.Get<SkillConfigVo>(c.creatureConfigVo.skillId), dis))
            ret.Add(c.creatureConfigVo.skillId);

        return ret;
    }

    private bool IsReach(SkillConfigVo skillConfigVo, float dis)
    {
        // Inclusive: a skill with maxDis 3 reaches a target at exactly 3.
        return skillConfigVo.maxDis >= dis;
    }

    /// <summary>
    /// 获取一圈位置信息
    /// </summary>
    /// <param name="casterTransform"></param>
    /// <param name="skillConfigVo"></param>
    /// <returns></returns>
    public static List<Vector3> GetSurroundPosList(Transform casterTransform, SkillConfigVo skillConfigVo)
    {
        // Reads the radius from listAreaParm[4] and the spread angle in degrees from
        // listAreaParm[5], so the list needs at least six entries. A missile count of 0 or less
        // skips the loop and returns an empty list.
        float radius = skillConfigVo.listAreaParm[4];
        float angle = skillConfigVo.listAreaParm[5];
        int num = skillConfigVo.GetMissileNum();

        List<Vector3> list = new List<Vector3>();

        if (num == 1)
        {
            Vector3 vecTar = casterTransform.position + casterTransform.forward * radius;
            list.Add(vecTar);
        }
        else
        {
            // 180 7 += 20
            float angleOne = 0;
            // A full 360-degree circle divides by num, so the first and last points do not land on
            // top of each other. A partial arc divides by num - 1, so both ends sit on the arc's
            // edges. Example: 90 degrees with 4 missiles gives a 30-degree step at -45, -15, 15
            // and 45; 360 degrees with 4 gives -180, -90, 0 and 90.
            if (angle == 360)
            {
                angleOne = angle / num;
            }
            else
            {
                angleOne = angle / (num - 1);
            }

            for (int i = 0; i < num; i++)
            {
                // 递增角度,正北方向为 -angle/2
                float angleCur = num > 1 ? -angle / 2 + i * angleOne : 0;
                // Rotates the caster's forward vector about world up. A positive angle turns
                // toward the caster's right when seen from above.
                Vector3 vec = Quaternion.AngleAxis(angleCur, Vector3.up) * casterTransform.forward;
                Vector3 vecTar = casterTransform.position + vec * radius;
                list.Add(vecTar);
            }
        }

        return list;
    }

    /// <summary>
    /// 获取发散信息
    /// </summary>
    /// <param name="casterTransform"></param>
    /// <param name="skillConfigVo"></param>
    /// <returns></returns>
    public static List<Vector3> GetScatterDirectionList(Transform casterTransform, SkillConfigVo skillConfigVo)
    {
        // Uses the same angle layout as GetSurroundPosList but returns rotated forward directions
        // instead of points, so the radius in listAreaParm[4] is never read.
        float angle = skillConfigVo.listAreaParm[5];
        int num = skillConfigVo.GetMissileNum();

        List<Vector3> list = new List<Vector3>();

        if (num == 1)
        {
            Vector3 vec = casterTransform.forward;
            list.Add(vec);
        }
        else
        {
            // 180 7 += 20
            float angleOne = 0;
            if (angle == 360)
            {
                angleOne = angle / num;
            }
            else
            {
                angleOne = angle / (num - 1);
            }

            for (int i = 0; i < num; i++)
            {
                // 递增角度,正北方向为 -angle/2
                float angleCur = num > 1 ? -angle / 2 + i * angleOne : 0;
                Vector3 vec = Quaternion.AngleAxis(angleCur, Vector3.up) * casterTransform.forward;
                list.Add(vec);
            }
        }

        return list;
    }


}
    /// <summary>
    /// 蓄力类技能
    /// 储蓄状态
    /// </summary>
public class ChannelSkill : RegionSkill
    {
        /// <summary>
        /// Stages 0, 1 and 2 of the skill's action list: the wind-up, the repeating channel, and
        /// the finish.
        /// </summary>
        ActionSequence actionSequenceSing;
        ActionSequence actionSequenceChannel;
        ActionSequence actionSequenceEnd;

        /// <summary>
        /// Counts time in the current stage. It is reset on entering Channel and is not reset
        /// between channel passes, so in Channel it holds the total time spent channelling.
        /// </summary>
        private float timer;

        public ChannelSkill()
        {

        }

        protected override void Init()
        {
            actionSequenceSing = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 0);
            actionSequenceChannel = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 1);
            actionSequenceEnd = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 2);
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            switch (state)
            {
                case SkillStateType.Sing:

                    timer += deltaTime;

                    actionSequenceSing.Update(deltaTime);
                    if (actionSequenceSing.IsFinished)
                    {
                        // The channel stage starts and the timer is zeroed in the same frame the
                        // wind-up finishes.
                        ChangeSkillState(SkillStateType.Channel);
                        actionSequenceChannel.Execute();
                        timer = 0;
                    }
                    break;
                case SkillStateType.Channel:
                    timer += deltaTime;

                    actionSequenceChannel.Update(deltaTime);
                    // isHand latches the hit so each pass fires only once, and it is cleared when
                    // the next pass restarts.
                    if (actionSequenceChannel.IsHand() && !isHand)
                    {
                        isHand = true;
                        AoeSkillUtil.Ins.GetListTargetSim(at);
                        Fire();
                    }
                    if (actionSequenceChannel.IsFinished)
                    {
                        
                        // Passes repeat until the total channel time reaches the skill duration.
                        // Example: with a duration of 3 and passes lasting 1 second, passes
                        // restart at 1s and 2s; at 3s the timer is no longer below 3, so the skill
                        // moves to End.
                        if (timer < skillConfigVo.duration)
                        {
                            actionSequenceChannel.Break();

                            // 判断攻击是否消失 攻击类型为位置类型
                            if (CheckTargetNull() && skillConfigVo.eSkillAreaType == ESkillAreaType.Circle)
                            {
                                ChangeSkillState(SkillStateType.End);
                                actionSequenceEnd.Execute();
                            }
                            else
                            {
                                isHand = false;
                                actionSequenceChannel.Execute();
                            }
                        }
                        else
                        {
                            ChangeSkillState(SkillStateType.End);
                            actionSequenceEnd.Execute();
                        }
                    }
                    break;
                case SkillStateType.End:
                    actionSequenceEnd.Update(deltaTime);
                    if (actionSequenceEnd.IsFinished)
                    {
                        // BreakCast is also the normal exit once the finishing stage is over.
                        BreakCast(true);
                    }
                    break;
            }
        }

        protected bool CheckTargetNull()
        {
            // True when there is no target or the target is no longer alive.
            Creature cTarget = at.CreatureTarMust;
            if (cTarget == null || !cTarget.IsAlive())
            {
                return true;
            }

            return false;
        }

        public override void OnCast()
        {
            base.OnCast();
            owner.DoCast();

            timer = 0f;

            ChangeSkillState(SkillStateType.Sing);
            actionSequenceSing.Execute();

            // A SurroundPositionCircle skill shows one warning at each surround point computed
            // from the caster's transform; every other area type shows a single warning at the
            // owner's position.
            if (skillConfigVo.eSkillAreaType == ESkillAreaType.SurroundPositionCircle)
            {
                List<Vector3> list = SkillUtil.GetSurroundPosList(at.CreatureFire.Transform, skillConfigVo);
                foreach (Vector3 v in list)
                {
                    ShowWarning(v);
                }
            }
            else
            {
                ShowWarning(owner.Position);
            }
        }

        public override void BreakCast(bool isIdle)
        {
            base.BreakCast(isIdle);

            // Cooldown starts on every break, whether the cast was interrupted or finished
            // normally.
            InCD();

            // 状态
            isHand = false;
            actionSequenceSing.Break();
            actionSequenceChannel.Break();
            actionSequenceEnd.Break();

            HideWarning();
        }
    }
/// <summary>
/// Plays its action sequences one after another as stages of a single cast, and each stage hits and
/// starts cooldown on its own.
/// </summary>
public class ComboSkill : Skill
{
    /// <summary>
    /// The stage currently playing, taken from list. It stays null until the first OnCast.
    /// </summary>
    private ActionSequence actionSequence;
    private List<ActionSequence> list;
    // 当前 actionIndex
    protected int actionIndex;
    protected int maxIndex;

    public ComboSkill()
    {
    }

    protected override void Init()
    {
        list = SkillFactory.Ins.CreateActionSequenceList(skillConfigVo, owner);
        // maxIndex counts only the sequences that were built. OnCast reads list[0], so the skill
        // needs at least one configured action that resolves.
        maxIndex = list.Count;
    }

    /// <summary>
    /// 能否主动中断
    /// </summary>
    public override bool CanActiveBreak()
    {
        // Asks the current stage, so it is only meaningful once a cast has started.
        return actionSequence.CanActiveBreak();
    }


    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        if (state == SkillStateType.Attack)
        {
            actionSequence.Update(deltaTime);
            // Each stage fires once at its hit point and restarts the cooldown there.
            if (actionSequence.IsHand() && !isHand)
            {
                isHand = true;
                AoeSkillUtil.Ins.GetListTargetSim(at);
                Fire();
                // 一段技能中，每段都会插入cd
                InCD();
            }

            if (actionSequence.IsFinished)
            {
                actionIndex++;
                // Example with 3 stages: when stage 2 finishes, actionIndex becomes 3, which
                // equals maxIndex, and the cast ends; otherwise the next stage begins.
                if (actionIndex == maxIndex)
                {
                    // 等待结束

                    BreakCast(true);
                }
                else
                {
                    // 下一段
                    isHand = false;
                    // isHand is cleared so the next stage can fire; the finished stage is broken
                    // before the next one is executed.
                    actionSequence.Break();
                    actionSequence = list[actionIndex];
                    actionSequence.Execute();
                }
            }
        }
    }

    public override void OnCast()
    {
        base.OnCast();

        ChangeSkillState(SkillStateType.Attack);

        owner.DoCast();

        // 0 给技能加上ActionSequence
        actionIndex = 0;
        // Every cast restarts from the first stage, because actionIndex is reset here and not in
        // BreakCast.
        actionSequence = list[actionIndex];


        // 1 进入技能动作状态
        actionSequence.Execute();
    }

    public override void BreakCast(bool isIdle)
    {
        base.BreakCast(isIdle);

        isHand = false;
        // Only the current stage is broken; actionIndex keeps its value until the next OnCast.
        actionSequence.Break();
    }

}
/// <summary>
/// 冲刺类技能
/// 朝目标方向冲刺
/// 对途经的目标给予伤害
/// </summary>
public class DashToPosSkill : Skill
{
    /// <summary>
    /// Stages 0, 1 and 2 of the action list: wind-up, dash and landing.
    /// </summary>
    ActionSequence actionSequenceCast;
    ActionSequence actionSequenceDash;
    ActionSequence actionSequenceDashEnd;

    /// <summary>
    /// DASH_DIS is the dash speed in units per second, giving a move of 20 * deltaTime each frame.
    /// GAP is the number of seconds between hit scans.
    /// </summary>
    private const float DASH_DIS = 20;
    private const float GAP = 0.1f;

    protected float curVelocity = 0;

    // 终点位置
    private Vector3 vecEndPos;
    // 处理时间间隔
    private float timeGap;
    // 最大移动时间
    private float dashTimeMax;
    // 当前时间
    private float dashTime;

    /// <summary>
    /// The creatures already hit during this cast. It is cleared in BreakCast, so each creature is
    /// hit at most once per dash.
    /// </summary>
    List<Creature> listTargetHurt = new List<Creature>();

    public DashToPosSkill()
    {
    }

    protected override void Init()
    {
        actionSequenceCast = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 0);
        actionSequenceDash = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 1);
        actionSequenceDashEnd = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 2);
    }

    public override void OnCast()
    {
        base.OnCast();
        ChangeSkillState(SkillStateType.Sing);
        owner.DoCast();

        actionSequenceCast.Execute();

        // 计算出终点的位置
        Vector3 mv = (at.Position - at.CreatureFire.Position) * 99;
        vecEndPos = mv + at.CreatureFire.Position;

        // Super armor lasts for the whole cast and is removed in BreakCast.
        AddSuperArmor();
    }

    public override void BreakCast(bool isIdle)
    {
        base.BreakCast(isIdle);

        isHand = false;
        actionSequenceCast.Break();
        actionSequenceDash.Break();
        actionSequenceDashEnd.Break();

        listTargetHurt.Clear();

        RemoveSuperArmor();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        // 攻击结束
        if (state == SkillStateType.idle)
        {
            return;
        }

        // 如果施放者不存在了，则返回
        if (!at.CreatureFire.IsAlive())
        {
            // A dead caster ends the cast without returning to idle.
            BreakCast(false);
            return;
        }

        if (state == SkillStateType.Sing)
        {
            // 先引导
            actionSequenceCast.Update(deltaTime);
            if (actionSequenceCast.IsFinished)
            {
                ChangeSkillState(SkillStateType.Dash);
                // Cooldown starts when the dash begins, not when the cast is started.
                InCD();
                actionSequenceDash.Execute();

                // The dash lasts just over 1 second, so at 20 units per second it covers about 20
                // units.
                dashTimeMax = 1;
                dashTime = 0;
            }
        }
        else if (state == SkillStateType.Dash)
        {
            float delta = DASH_DIS * deltaTime;
            at.CreatureFire.Position = Vector3.MoveTowards(at.CreatureFire.Position, vecEndPos, delta);

            // timeGap starts at 0, so the first dash frame scans at once; after a scan it counts
            // down GAP before the next one.
            if (timeGap <= 0)
            {
                timeGap = GAP;
                AoeSkillUtil.Ins.GetListTargetSim(at);
                List<HurtVo> list = at.listHurtVo;
                for (int i = 0; i < list.Count; i++)
                {
                    var crea = list[i].GetCreatureTar;
                    // Fire is called once for each creature not yet hit in this dash, and that
                    // creature is then recorded.
                    if (!listTargetHurt.Contains(crea))
                    {
                        Fire();
                        listTargetHurt.Add(crea);
                    }
                }
            }
            else
            {
                timeGap -= deltaTime;
            }

            dashTime += deltaTime;
            if (dashTime > dashTimeMax)
            {
                // timeGap is zeroed so the next dash scans on its first frame.
                timeGap = 0;
                OnArrive();
            }
        }
        else if (state == SkillStateType.End)
        {
            // The landing sequence plays out and then ends the cast.
            actionSequenceDashEnd.Update(deltaTime);
            if (actionSequenceDashEnd.IsFinished)
            {
                BreakCast(true);
            }
        }
    }


    /// <summary>
    /// 移动到终点
    /// </summary>
    public void OnArrive()
    {
        // Switches to End before starting the landing sequence, so the next Update ticks it.
        ChangeSkillState(SkillStateType.End);
        actionSequenceDash.Break();
        actionSequenceDashEnd.Execute();
    }
}
/// <summary>
/// 直接施放的技能
/// 输出指定技能，不指定目标
/// </summary>
public class DirectCastSkill : Skill
{
    /// <summary>
    /// Built from the first action id only; any later ids in listAction are ignored.
    /// </summary>
    ActionSequence actionSequence;

    public DirectCastSkill()
    {
    }

    protected override void Init()
    {
        actionSequence = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner);
    }

    /// <summary>
    /// 可以中断施放
    /// </summary>
    /// <returns></returns>
    public override bool CanActiveBreak()
    {
        return actionSequence.CanActiveBreak();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        if (state == SkillStateType.Attack)
        {
            actionSequence.Update(deltaTime);
            // Fires once at the hit point and starts cooldown there, not at the start of the cast.
            if (actionSequence.IsHand() && !isHand)
            {
                isHand = true;

                AoeSkillUtil.Ins.GetListTargetSim(at);
                Fire();

                InCD();
            }

            // A finished sequence ends the cast through BreakCast(true).
            if (actionSequence.IsFinished)
            {
                BreakCast(true);
            }
        }
    }

    public override void OnCast()
    {
        base.OnCast();

        ChangeSkillState(SkillStateType.Attack);

        owner.DoCast();


        actionSequence.Execute();
    }

    public override void BreakCast(bool isIdle)
    {
        base.BreakCast(isIdle);

        isHand = false;
        actionSequence.Break();
    }
}
/// <summary>
/// 飞行类技能
/// 飞向目标位置
/// 到达后给予伤害
/// </summary>
public class FlyToPosSkill : Skill
{
    /// <summary>
    /// Stages 0, 1 and 2: wind-up, flight and landing strike.
    /// </summary>
    ActionSequence actionSequenceCast;
    ActionSequence actionSequenceDash;
    ActionSequence actionSequenceDashEnd;

    /// <summary>
    /// Flight speed in units per second.
    /// </summary>
    private const float DASH_DIS = 20;

    public FlyToPosSkill()
    {
    }

    protected override void Init()
    {
        actionSequenceCast = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 0);
        actionSequenceDash = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 1);
        actionSequenceDashEnd = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 2);
    }

    public override void OnCast()
    {
        base.OnCast();
        ChangeSkillState(SkillStateType.Sing);
        owner.DoCast();

        actionSequenceCast.Execute();

        AddSuperArmor();
    }

    public override void BreakCast(bool isIdle)
    {
        base.BreakCast(isIdle);

        isHand = false;
        actionSequenceCast.Break();
        actionSequenceDash.Break();
        actionSequenceDashEnd.Break();

        RemoveSuperArmor();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        // 攻击结束
        if (state == SkillStateType.idle)
        {
            return;
        }

        // 如果施放者不存在了，则返回
        if (!at.CreatureFire.IsAlive())
        {
            BreakCast(false);
            return;
        }

        if (state == SkillStateType.Sing)
        {
            // 先引导
            actionSequenceCast.Update(deltaTime);
            if (actionSequenceCast.IsFinished)
            {
                ChangeSkillState(SkillStateType.Dash);
                InCD();
                actionSequenceDash.Execute();
            }
        }
        else if (state == SkillStateType.Dash)
        {
            float delta = DASH_DIS * deltaTime;
            // at.Position is read again every frame, so the flight follows it if it changes. The
            // flight ends only on arrival or on a break.
            Vector3 vecTar = at.Position;
            at.CreatureFire.Position = Vector3.MoveTowards(at.CreatureFire.Position, vecTar, delta);

            // Arrival is counted once the owner is within its own body radius of the aim point.
            if (Vector3.Distance(owner.Position, vecTar) < owner.creatureConfigVo.bodyRadius)
            {
                OnArrive();
            }
        }
        else if (state == SkillStateType.Attack)
        {
            actionSequenceDashEnd.Update(deltaTime);
            // Damage is dealt at the landing sequence's hit point, not during the flight.
            if (actionSequenceDashEnd.IsHand() && !isHand)
            {
                isHand = true;
                AoeSkillUtil.Ins.GetListTargetSim(at);
                Fire();
            }

            if (actionSequenceDashEnd.IsFinished)
            {
                BreakCast(true);
            }
        }
    }


    /// <summary>
    /// 移动到终点
    /// </summary>
    public void OnArrive()
    {
        ChangeSkillState(SkillStateType.Attack);
        actionSequenceDash.Break();
        actionSequenceDashEnd.Execute();
    }
}
/// <summary>
/// 散弹技能
/// </summary>
public class NumRowSkill : DirectCastSkill
{

    public NumRowSkill()
    {
    }

    public override void Fire()
    {
        // If the missile config is missing, nothing is fired and nothing is logged.
        MissileConfigVo missileConfigVo = ConfigManager.Ins.Get<MissileConfigVo>(skillConfigVo.missileId);
        if (missileConfigVo != null)
        {
            Missile missile;
            // Fires one missile for each entry in at.listHurtVo. Each missile gets its own Attack
            // that holds only that one hurt, and in simulation it is locked onto that hurt's
            // target.
            foreach (HurtVo hurtVo in at.listHurtVo)
            {
                missile = SkillFactory.Ins.CreateMissile(missileConfigVo);
                missile.hurtVo = hurtVo;
                Attack a = new Attack();
                a.Init(at.CreatureFire, at.skillConfigVo);
                if (Game.Ins.isSim)
                {
                    a.SetCreatureTarMustSim = hurtVo.GetCreatureTar;
                }
                a.listHurtVo.Add(hurtVo);
                missile.Fire(a, missileConfigVo.life);
            }
        }
    }
}
public class PassiveSkill : Skill
{
    /// <summary>
    /// Starts at 1 so the first aura tick happens on the first eligible Update.
    /// </summary>
    private float timer = 1f;

    public PassiveSkill()
    {

    }

    protected override void Init()
    {
        // The skill's buff is applied to the owner once, when the skill is initialised.
        owner.buffGroup.AddBuff(owner, skillConfigVo.buff);
    }

    public override void Update(float deltaTime)
    {
        // The aura pulse below runs only outside simulation mode.
        if (Game.Ins.isSim)
        {
            return;
        }

        // 被动技能只判断自己周围，客户端有特效
        if (skillConfigVo.eSkillAreaType == ESkillAreaType.SelfCircle)
        {
            timer += deltaTime;
            // Pulses about every 0.8 seconds. At 60 frames per second, with deltaTime about
            // 0.0167, that is roughly 48 frames.
            if (timer < 0.8)
            {
                return;
            }

            timer = 0;
            List<Creature> listTarget = AoeSkillUtil.Ins.GetCanAttackCreatureCircleSim(owner, skillConfigVo, owner.Position);
            foreach (Creature c in listTarget)
            {
                // The buff is credited to the attack's caster, not passed in as the skill owner.
                c.buffGroup.AddBuff(at.CreatureFire, skillConfigVo.buff);
            }
        }

    }
}
/// <summary>
/// 有区域提示
/// 此处的区域预警主要用来施法
/// 
/// 区域技能的伤害是在动作中触发的，
/// 
/// 此处是播放技能范围显示
/// </summary>
public class RegionSkill : Skill
{
    /// <summary>
    /// The warning regions shown during the current cast. They build up until HideWarning is
    /// called.
    /// </summary>
    private List<Region> regionList = new List<Region>();

    public RegionSkill()
    {

    }

    /// <summary>
    /// 根据技能信息显示警告区域
    /// </summary>
    protected void ShowWarning(Vector3 pos)
    {
        Region region = new Region();
        // Region size comes from listAreaParm[0] and its shape from the skill's area type.
        region.Init(skillConfigVo.listAreaParm[0], skillConfigVo.eSkillAreaType, pos);
        region.Visible = true;
        regionList.Add(region);
    }

    /// <summary>
    /// 活动结束，清理，
    /// </summary>
    protected void HideWarning()
    {
        // Each region is hidden and released, then the list is emptied so the next cast starts
        // fresh.
        foreach (Region r in regionList)
        {
            r.Visible = false;
            r.Release();
        }

        regionList.Clear();
    }
}
/// <summary>
/// 瞬移
/// 有区域警告
/// </summary>
public class TeleportationToPosSkill : RegionSkill
{
    /// <summary>
    /// Stages 0, 1 and 2: wind-up, wait before the teleport, and strike. All three repeat on each
    /// cycle.
    /// </summary>
    ActionSequence actionSequenceCast;
    ActionSequence actionSequenceDash;
    ActionSequence actionSequenceDashEnd;

    /// <summary>
    /// The wait between showing the warning and teleporting; it runs for just over dashTimeMax,
    /// which is 1 second.
    /// </summary>
    private float dashTime;
    private float dashTimeMax = 1;

    /// <summary>
    /// Counts strikes in this cast. The cast ends after the third one.
    /// </summary>
    private int dashCount;
    private int dashCountMax = 3;

    private Vector3 vecTar;

    public TeleportationToPosSkill()
    {
    }

    protected override void Init()
    {
        actionSequenceCast = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 0);
        actionSequenceDash = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 1);
        actionSequenceDashEnd = SkillFactory.Ins.CreateActionSequence(skillConfigVo, owner, 2);
    }

    public override void OnCast()
    {
        base.OnCast();
        ChangeSkillState(SkillStateType.Sing);
        owner.DoCast();

        actionSequenceCast.Execute();
        // The strike count is reset each cast; dashTime is reset at the start of each wait.
        dashCount = 0;

        AddSuperArmor();
    }

    public override void BreakCast(bool isIdle)
    {
        base.BreakCast(isIdle);

        isHand = false;
        actionSequenceCast.Break();
        actionSequenceDash.Break();
        actionSequenceDashEnd.Break();

        RemoveSuperArmor();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        // 攻击结束
        if (state == SkillStateType.idle)
        {
            return;
        }

        // The target is checked every frame, and losing it or its death ends the cast without
        // returning to idle.
        Creature target = this.at.CreatureTarMust;
        // 如果施放者或目标不存在了，则返回
        if (!at.CreatureFire.IsAlive() || target == null || !target.IsAlive())
        {
            BreakCast(false);
            return;
        }

        if (state == SkillStateType.Sing)
        {
            // 先引导
            actionSequenceCast.Update(deltaTime);
            if (actionSequenceCast.IsFinished)
            {
                ChangeSkillState(SkillStateType.Dash);
                // Cooldown restarts on every cycle, so a full cast enters it three times.
                InCD();
                actionSequenceDash.Execute();

                dashTime = 0;

                // The target's position is taken once, when the wind-up ends. The teleport lands
                // there even if the target moves, and the warning marks that spot.
                vecTar = target.Position;
                ShowWarning(vecTar);
            }
        }
        else if (state == SkillStateType.Dash)
        {
            dashTime += deltaTime;
            if (dashTime > dashTimeMax)
            {
                // The owner is placed at the stored spot in a single step, with no movement in
                // between.
                owner.Position = vecTar;
                OnArrive();
            }
        }
        else if (state == SkillStateType.Attack)
        {
            actionSequenceDashEnd.Update(deltaTime);
            if (actionSequenceDashEnd.IsHand() && !isHand)
            {
                isHand = true;
                dashCount++;
                AoeSkillUtil.Ins.GetListTargetSim(at);
                Fire();
            }

            if (actionSequenceDashEnd.IsFinished)
            {
                // Example: after the third strike's sequence finishes, the cast ends; after the
                // first or second, the skill goes back to the wind-up and takes a fresh target
                // position.
                if (dashCount == dashCountMax)
                {
                    BreakCast(true);
                }
                else
                {
                    ChangeSkillState(SkillStateType.Sing);
                    actionSequenceCast.Execute();
                    
                    isHand = false;
                }
            }
        }
    }


    /// <summary>
    /// 移动到终点
    /// 寻找3次目标
    ///  
    /// </summary>
    public void OnArrive()
    {
        ChangeSkillState(SkillStateType.Attack);
        actionSequenceDash.Break();
        actionSequenceDashEnd.Execute();
        
        // The landing spot's warning is removed on arrival, before the strike plays, so each cycle
        // shows only its own warning.
        HideWarning();
    }
}
