/*
 * Keeps the battle scene's live objects in two id-keyed tables, one for creatures and one for
 * other scene entities such as flags, and drives them every frame. Init builds the root transforms
 * that persist across scenes, and the Add methods register objects. Update ticks each entry not
 * flagged for removal, then releases and drops the flagged ones, and last runs the queued server
 * sync commands. The Sync methods turn server message lists into commands on one shared command
 * group, which is drained only inside Update. The query methods scan the tables, mostly filtering
 * to living creatures by camp, role or config fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Battlefield : OneInstanceID
{
    /// <summary>
    /// Single shared instance that the other managers reach through Battlefield.Ins.
    /// </summary>
    public static readonly Battlefield Ins = new Battlefield();

    public Transform tfPlayer;
    public Transform tfMonster;
    public Transform tfCityWall; // 人的城墙
    public Transform tfPositionFlag;
    public Transform tfWallEffectDefult;
    public Transform tfWallEffectCountryWarAtk;

    /// <summary>
    /// Non-creature scene entities, keyed by the id that AddEntity assigns from GetInstanceID.
    /// </summary>
    private Dictionary<long, SceneEntity> dicId_SceneEntity = new Dictionary<long, SceneEntity>();
    /// <summary>
    /// Creatures keyed by the uId they already carry when AddCreature is called.
    /// </summary>
    private Dictionary<long, SceneEntity> dicId_Creature = new Dictionary<long, SceneEntity>();
    /// <summary>
    /// Commands queued by the Sync methods wait here until ProcessCommand runs at the end of the
    /// next Update.
    /// </summary>
    private CommandGroup groupSyncSkill = new CommandGroup();
    /// <summary>
    /// Reused buffer: GetPlayerLeaderListByJob clears and returns this same list on every call, so
    /// a caller must not hold it across calls.
    /// </summary>
    private List<Creature> listByJob = new List<Creature>();
    private List<Creature> friend_list = new List<Creature>();
    /// <summary>
    /// Reused buffer returned by GetCreatureListByType and overwritten on its next call;
    /// friend_list above only holds the latest friend list.
    /// </summary>
    private List<Creature> result = new List<Creature>();

    /// <summary>
    /// Creates six empty root GameObjects marked DontDestroyOnLoad so they outlive scene loads; a
    /// second call creates another set and repoints the fields to it.
    /// </summary>
    public void Init()
    {
        Singleton<DisplayManager>.Ins.Init();

        GameObject playerGo = new GameObject("Player");
        this.tfPlayer = playerGo.transform;
        GameObject.DontDestroyOnLoad(playerGo);

        GameObject monsterGo = new GameObject("Monster");
        this.tfMonster = monsterGo.transform;
        GameObject.DontDestroyOnLoad(monsterGo);

        GameObject cityWall = new GameObject("CityWall");
        this.tfCityWall = cityWall.transform;
        GameObject.DontDestroyOnLoad(cityWall);

        GameObject positionFlag = new GameObject("PositionFlag");
        this.tfPositionFlag = positionFlag.transform;
        GameObject.DontDestroyOnLoad(positionFlag);

        GameObject wallEffectDefult = new GameObject("WallEffectDefult");
        this.tfWallEffectDefult = wallEffectDefult.transform;
        GameObject.DontDestroyOnLoad(wallEffectDefult);

        GameObject wallEffectCountryWarAtk = new GameObject("WallEffectCountryWarAtk");
        this.tfWallEffectCountryWarAtk = wallEffectCountryWarAtk.transform;
        GameObject.DontDestroyOnLoad(wallEffectCountryWarAtk);
    }

    /// <summary>
    /// Force-removes every creature and entity and then empties both tables; unlike the removal
    /// pass in UpdateDic, Release is not called on them here.
    /// </summary>
    internal void Clear()
    {
        foreach (var item in dicId_Creature.Values)
        {
            item.ForceRemove();
        }

        foreach (var item in dicId_SceneEntity.Values)
        {
            item.ForceRemove();
        }

        dicId_Creature.Clear();
        dicId_SceneEntity.Clear();
    }

    /// <summary>
    /// Acts only when the entity's uId is in the scene-entity table, and it accepts any
    /// SceneEntity, not just one flag type.
    /// </summary>
    public void ClearPositionPlayerFlagByRoleId(SceneEntity entity)
    {
        if (dicId_SceneEntity.ContainsKey(entity.uId))
        {
            dicId_SceneEntity.Remove(entity.uId);
            entity.ForceRemove();
        }
    }

    /// <summary>
    /// Linear scan that returns the first matching flag in enumeration order; a location of -1
    /// returns null without scanning.
    /// </summary>
    public PositionNationFlag GetPositionNationFlagByLocation(int location)
    {
        if (location != -1)
        {
            foreach (var item in dicId_SceneEntity.Values)
            {
                PositionNationFlag flag = item as PositionNationFlag;
                if (flag != null && flag.index == location)
                {
                    return flag;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call and skips flags that have no message data.
    /// </summary>
    public List<PositionPlayerFlag> GetPositionPlayerFlagList()
    {
        List<PositionPlayerFlag> result = new List<PositionPlayerFlag>();
        foreach (var item in dicId_SceneEntity.Values)
        {
            PositionPlayerFlag flag = item as PositionPlayerFlag;
            if (flag != null && flag.fightRoleMessageVo != null)
            {
                result.Add(flag);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first flag whose message role id matches; flags without message data are
    /// skipped.
    /// </summary>
    public PositionPlayerFlag GetPositionPlayerFlagByRoleId(long roleId)
    {
        foreach (var item in dicId_SceneEntity.Values)
        {
            PositionPlayerFlag flag = item as PositionPlayerFlag;
            if (flag != null && flag.fightRoleMessageVo != null)
            {
                if (flag.fightRoleMessageVo.roleid == roleId)
                {
                    return flag;
                }
            }
        }
        return null;
    }
    public BattleMilitaryFlag GetBattleMilitaryFlagByRoleId(long roleId)
    {
        foreach (var item in dicId_SceneEntity.Values)
        {
            BattleMilitaryFlag flag = item as BattleMilitaryFlag;
            if (flag != null && flag.militiaryFlagMessageVo != null)
            {
                if (flag.militiaryFlagMessageVo.roleid == roleId)
                {
                    return flag;
                }
            }
        }
        return null;
    }

    // 不能统一同RoleId一致。因为机器人时可能相同
    public BattleMilitaryFlag GetBattleMilitaryFlagByIndex(int index)
    {
        foreach (var item in dicId_SceneEntity.Values)
        {
            BattleMilitaryFlag flag = item as BattleMilitaryFlag;
            if (flag != null)
            {
                if (flag.index == index)
                {
                    return flag;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only in sim mode is the wall spawned locally, through RefreshManager, with a fixed config
    /// id; otherwise nothing happens.
    /// </summary>
    internal void InitWallSim()
    {
        if (Game.Ins.isSim)
        {
            Singleton<RefreshManager>.Ins.RefreshWallSim(6000001, EBattleCamp.wall, EGroupCamp.def);
        }

    }

    #region Sync Skill
    /// <summary>
    /// The whole list goes into one enter command rather than one command per sprite.
    /// </summary>
    public void SyncEnter(List<SpriteMessageVo> list)
    {
        SycnEnterCommand command = new SycnEnterCommand();
        command.Init(list);

        this.groupSyncSkill.PushCommand(command);
    }

    /// <summary>
    /// One command of the caller's chosen type T per sprite message, pushed in list order.
    /// </summary>
    public void SyncSprite<T>(List<SpriteMessageVo> list) where T : SycnSpriteCommand, new()
    {
        for (int i = 0; i < list.Count; i++)
        {
            SpriteMessageVo spriteMessageVo = list[i];

            T command = new T();
            command.Init(spriteMessageVo);

            groupSyncSkill.PushCommand(command);
        }
    }

    /// <summary>
    /// One command of type T per attack message, pushed in list order so they run in that order
    /// during ProcessCommand.
    /// </summary>
    public void SyncAttack<T>(List<SkillAttackMessageVo> list) where T : SycnSkillCommand, new()
    {
        for (int i = 0; i < list.Count; i++)
        {
            SkillAttackMessageVo vo = list[i];

            T command = new T();
            command.Init(vo);

            groupSyncSkill.PushCommand(command);
        }
    }

    /// <summary>
    /// Unlike the Sync methods, hurts are applied at once rather than queued; the HUD is shown only
    /// when the hurt resolves to a target creature.
    /// </summary>
    internal void DirectHurt(List<SkillHurtMessageVo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            SkillHurtMessageVo vo = list[i];
            HurtVo hurtVo = SkillFactory.Ins.CreateHurtVo(vo, true);
            Creature c = hurtVo.GetCreatureTar;
            if (c != null)
            {
                c.CreateHud(hurtVo, null);
            }
        }
    }
    #endregion

    /// <summary>
    /// Builds the attack from the skill id and then attaches the hurt list carried by the server
    /// message.
    /// </summary>
    public Attack CreateAt(SkillAttackMessageVo skillAttack)
    {
        Attack attack = SkillUtil.Ins.CreateAt(skillAttack.skillId);
        attack.SetListHurtVo(skillAttack.hurtList);
        return attack;
    }

    public void RefreshCreature(SpriteMessageVo vo)
    {
        Singleton<RefreshManager>.Ins.RefreshCreature(vo);
    }

    /// <summary>
    /// Order per frame: dynamic obstacles in sim mode, then scene entities, then creatures, then
    /// queued sync commands, so those commands see the objects already updated this frame.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (Game.Ins.isSim)
        {
            Singleton<AStarNavigation>.Ins.AddDynamicObstacle();
        }

        this.UpdateDic(dicId_SceneEntity, deltaTime);
        this.UpdateDic(dicId_Creature, deltaTime);

        groupSyncSkill.ProcessCommand();
    }

    /// <summary>
    /// Removal is deferred to a second pass because removing from a dictionary while enumerating it
    /// throws; an entry flagged for removal is not updated in the frame it is dropped.
    /// </summary>
    private void UpdateDic(Dictionary<long, SceneEntity> dic, float deltaTime)
    {
        List<long> listTemp = new List<long>();
        foreach (var item in dic.Values)
        {
            if (item.IsRemove)
            {
                listTemp.Add(item.uId);
            }
            else
            {
                item.Update(deltaTime);
            }
        }
        // Remove
        for (int i = 0; i < listTemp.Count; i++)
        {
            long uId = listTemp[i];
            // Release runs before the entry leaves the table.
            dic[uId].Release();
            dic.Remove(uId);
        }
    }

    // Comon
    public void AddCreature(Creature entity)
    {
        // A duplicate uId is ignored, so the creature registered first stays.
        LogUtil.Log_sl("添加生物  uId:"+ entity.uId);
        if (this.dicId_Creature.ContainsKey(entity.uId))
        {
            return;
        }
        this.dicId_Creature.Add(entity.uId, entity);
    }

    public void AddEntity(SceneEntity entity)
    {
        // Any uId the entity already had is overwritten with a fresh id, so the duplicate check
        // below matches only if GetInstanceID repeats a value.
        entity.uId = this.GetInstanceID();

        if (this.dicId_SceneEntity.ContainsKey(entity.uId))
        {
            return;
        }
        this.dicId_SceneEntity.Add(entity.uId, entity);
    }

    /// <summary>
    /// Checks the whole creature table, so dead creatures count as existing, unlike the lists built
    /// by GetListCreature.
    /// </summary>
    public bool IsCreatureExist(long id)
    {
        foreach (var item in dicId_Creature.Keys)
        {
            if (item == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null for an unknown id; entries come only from AddCreature, so the cast yields the
    /// stored creature.
    /// </summary>
    public Creature GetCreatureByUid(long id)
    {
        if (dicId_Creature.ContainsKey(id))
        {
            return dicId_Creature[id] as Creature;
        }
        return null;
    }

    /// <summary>
    /// Returns the first CityWall found, alive or not, or null when there is none.
    /// </summary>
    public CityWall GetCityWall()
    {
        foreach (var item in dicId_Creature.Values)
        {
            if (item is CityWall)
            {
                return item as CityWall;
            }
        }
        return null;
    }

    /// <summary>
    /// A roleId of 0 never matches, so passing 0 gives an empty list; only living creatures in the
    /// player_atk or player_def camps are kept.
    /// </summary>
    public List<Creature> GetPlayerLeaderListByRoleId(long roleId)
    {
        List<Creature> list = new List<Creature>();
        var creatureList = GetListCreature();
        for (int i = 0; i < creatureList.Count; i++)
        {
            var c = creatureList[i];
            if (c.roleId != 0 && c.roleId == roleId)
            {
                if (c.eBattleCamp == EBattleCamp.player_atk || c.eBattleCamp == EBattleCamp.player_def)
                {
                    list.Add(c);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// The current role's leaders filtered by config job; with no current role the shared buffer
    /// comes back empty.
    /// </summary>
    public List<Creature> GetPlayerLeaderListByJob(int job)
    {
        listByJob.Clear();
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        if (vo == null)
            return listByJob;

        var leaderList = GetPlayerLeaderListByRoleId(vo.roleid);
        for (int i = 0; i < leaderList.Count; i++)
        {
            if (leaderList[i].creatureConfigVo.job == job)
            {
                listByJob.Add(leaderList[i]);
            }
        }
        return listByJob;
    }

    /// <summary>
    /// Same rules as the leader lookup, but it keeps only creatures in the player_guard camp.
    /// </summary>
    public List<Creature> GetPlayerGuarderListByRoleId(long roleId)
    {
        List<Creature> list = new List<Creature>();
        var creatureList = GetListCreature();
        for (int i = 0; i < creatureList.Count; i++)
        {
            var c = creatureList[i];
            if (c.roleId != 0 && c.roleId == roleId)
            {
                if (c.eBattleCamp == EBattleCamp.player_guard)
                {
                    list.Add(c);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Living non-wall creatures whose group camp BattleMgr judges the same as the player's battle
    /// camp.
    /// </summary>
    public List<Creature> GetFriendCreatureList()
    {
        List<Creature> list = new List<Creature>();
        var creatureList = GetListCreature();
        for (int i = 0; i < creatureList.Count; i++)
        {
            var c = creatureList[i];
            if (!(c is CityWall) && BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), c.eGroupCamp))
            {
                list.Add(c);
            }
        }
        return list;
    }

    /// <summary>
    /// The exact complement of GetFriendCreatureList among living non-wall creatures.
    /// </summary>
    public List<Creature> GetEnemyCreatureList()
    {
        List<Creature> list = new List<Creature>();
        var creatureList = GetListCreature();
        for (int i = 0; i < creatureList.Count; i++)
        {
            var c = creatureList[i];
            if (!(c is CityWall) && !BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), c.eGroupCamp))
            {
                list.Add(c);
            }
        }
        return list;
    }

    // 场景中所有存活的生物
    public List<Creature> GetListCreature()
    {
        List<Creature> list = new List<Creature>();
        foreach (var item in dicId_Creature)
        {
            // Entries come only from AddCreature, so the cast yields a creature for every entry.
            var c = item.Value as Creature;
            if (c.IsAlive())
            {
                list.Add(c);
            }
        }
        return list;
    }

    /// <summary>
    /// With the default isSameCamp false this lists living creatures in the other camp from the
    /// given creature, and with true those in the same camp; walls are included, unlike the friend
    /// and enemy lists.
    /// </summary>
    public List<Creature> GetCampListCreatures(Creature creature, bool isSameCamp = false)
    {
        List<Creature> list = new List<Creature>();
        foreach (var item in dicId_Creature)
        {
            var c = item.Value as Creature;
            if (c.IsAlive() && BattleMgr.Ins.IsSameBattleCamp(c, creature) == isSameCamp)
            {
                list.Add(c);
            }
        }
        return list;
    }

    /// <summary>
    /// Friendly creatures whose config mon_type matches, collected into the shared result buffer.
    /// </summary>
    public List<Creature> GetCreatureListByType(int mon_type)
    {
        this.friend_list = this.GetFriendCreatureList();
        this.result.Clear();
        for (int i = 0; i < this.friend_list.Count; i++)
        {
            if (this.friend_list[i].creatureConfigVo.mon_type == mon_type)
            {
                this.result.Add(this.friend_list[i]);
            }
        }
        return result;
    }
}
