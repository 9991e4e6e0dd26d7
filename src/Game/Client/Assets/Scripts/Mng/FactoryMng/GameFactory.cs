/*
 * Builds the battle's objects: leaders, monsters, the city wall, head flags and sprites over
 * creatures, nation and player position flags, and a special monster base. Most builders look up a
 * config entry, take a model from MemPoolManager or LoadManager, and fall back to a default model
 * when either lookup fails, so a GameObject is normally present. Models get a planar shadow
 * material before the entity's Init runs. Scale, position and rotation are applied afterwards, and
 * the result is registered with Battlefield. GameFactory keeps no state of its own, so the static
 * Ins instance is simply the shared entry point.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameFactory
{  
	public GameFactory()
	{
	}

	/// <summary>
	/// Builds a leader from LeaderConfigVo entry id. The model comes from the memory pool by the
	/// config's res path, and the pool's default creature replaces it when the config or the model
	/// is missing. The leader is parented under the player node, given uid and camp, initialised,
	/// scaled, registered and shown with the appearance effect.
	/// </summary>
	public Leader CreateLeader(int id, EBattleCamp eBattleCamp, long uid)
	{
        GameObject go;

        LeaderConfigVo config = ConfigManager.Ins.Get<LeaderConfigVo>(id);
        if (config == null)
        {
            LogUtil.LogError_sys("CreateChar 加载模型资源失败---找不到 id : " + id);
            go = Singleton<MemPoolManager>.Ins.GetDefaultCreature();
        }
        else
        {
            string relativePath = PathUtil.GetCharRelativePath(config.res);
            go = Singleton<MemPoolManager>.Ins.GetInstance(relativePath);
            if (go == null)
            {
                LogUtil.LogError_sys("CreateChar 加载模型资源失败---找不到 res : " + relativePath);
                go = Singleton<MemPoolManager>.Ins.GetDefaultCreature();
            }
        }

        AddShadow(go);
        Leader leader = new Leader();
        UITool.AddChild(go.transform, Battlefield.Ins.tfPlayer);
        leader.uId = uid;
        leader.eBattleCamp = eBattleCamp;
        // When the id lookup failed, config is still null here and Init receives it together with
        // the fallback model.
        leader.Init(config, go);
        // creatureConfigVo is read only after Init. A size other than 1 scales the model
        // uniformly, so size 1.5 gives localScale (1.5, 1.5, 1.5), while size 1 leaves the model's
        // own scale as it is.
        if (leader.creatureConfigVo.size != 1.0f)
        {
            float size = leader.creatureConfigVo.size;
            go.transform.localScale = new Vector3(size, size, size);
        }
        // Registration comes before the appearance effect, which plays at the creature's zero bind
        // point.
        Battlefield.Ins.AddCreature(leader);
        AddAppearEffect(leader);
        return leader;
	}

    /// <summary>
    /// Follows the same load-with-fallback, shadow, init, scale and register sequence as
    /// CreateLeader, but under the monster node. location is used only by the mon_type 11 branch
    /// below.
    /// </summary>
    public Monster CreateMonster(int id, EBattleCamp eBattleCamp, long uid, int location = 0)
    {
        GameObject go;

        MonsterConfigVo config = ConfigManager.Ins.Get<MonsterConfigVo>(id);
        if (config == null)
        {
            LogUtil.LogError_sys("CreateMonster 加载模型资源失败---找不到 id : " + id);
            go = Singleton<MemPoolManager>.Ins.GetDefaultCreature();
        }
        else
        {
            string relativePath = PathUtil.GetCharRelativePath(config.res);
            go = Singleton<MemPoolManager>.Ins.GetInstance(relativePath);
            if (go == null)
            {
                LogUtil.LogError_sys("CreateMonster 加载模型资源失败---找不到 res : " + relativePath);
                go = Singleton<MemPoolManager>.Ins.GetDefaultCreature();
            }
        }

        AddShadow(go);
        UITool.AddChild(go.transform, Battlefield.Ins.tfMonster);
        Monster monster = new Monster();
        monster.uId = uid;
        monster.eBattleCamp = eBattleCamp;
        monster.Init(config, go);
        if (monster.creatureConfigVo.size != 1.0f)
        {
            float size = monster.creatureConfigVo.size;
            go.transform.localScale = new Vector3(size, size, size);
        }
        Battlefield.Ins.AddCreature(monster);
        AddAppearEffect(monster);      
        // A monster of mon_type 11 gets a fixed tilt and is shrunk again after the config scale,
        // so size 1.5 ends at 1.2. BattleMgr.ShowSpeBase is then called with this location and
        // false.
        if (config.mon_type == 11)
        {
            monster.Rotation = Quaternion.Euler(new Vector3(5.76f, 50.7f, 8.97f));
            go.transform.localScale *= 0.8f;
            BattleMgr.Ins.ShowSpeBase(location, false);
        }
        return monster;
    }

    /// <summary>
    /// Builds the wall on an empty GameObject named wall, so no model is loaded and no shadow is
    /// added. It is initialised, put into idle and registered. It is then placed at the
    /// cityWallPoint of the battlefield config MapManager currently holds.
    /// </summary>
    public CityWall CreateCityWall(int id, EBattleCamp eBattleCamp, long uid)
    {
        CityWallConfigVo cityWallConfigVo = ConfigManager.Ins.Get<CityWallConfigVo>(id);
        GameObject go = new GameObject("wall");
        UITool.AddChild(go.transform, Battlefield.Ins.tfCityWall);
        CityWall cityWall = new CityWall();
        cityWall.uId = uid;
        cityWall.eBattleCamp = eBattleCamp;
        cityWall.Init(cityWallConfigVo, go);
        cityWall.DoIdle();
        Battlefield.Ins.AddCreature(cityWall);

        Point cityWallPoint = Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.cityWallPoint;
        cityWall.Position = Singleton<MapManager>.Ins.ChangePointTo3D(cityWallPoint);
        return cityWall;
    }

    /// <summary>
    /// Hangs a flag model on the creature's head bind point and binds a hidden sprite view to the
    /// creature. The resource and icon depend on whether the camp is a monster or a leader camp,
    /// and on which side it is on. A camp that is neither gets nothing.
    /// </summary>
    public void CreateSpriteAndFlag(Creature creature, SpriteMessageVo spriteMessageVo)
    {
        // The flag level defaults to 1. Monster flags keep it. Leader flags take the flaglevel of
        // their gem config when gemId is non-zero and the entry exists.
        int sLevel = 1;
        string resName = string.Empty;
        string spriteName = string.Empty;
        EBattleCamp eBattleCamp = spriteMessageVo.eBattleCamp;
        if (BattleMgr.Ins.IsMonster(eBattleCamp))
        {
            if (BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), (EGroupCamp)spriteMessageVo.groupCamp))
            {
                resName = "monster_friend";
                spriteName = "icon_zd_0012_03";
            }
            else
            {
                resName = "monster_enemy";
                spriteName = "icon_zd_0012_02";
            }
        }
        else if (BattleMgr.Ins.IsLeader(eBattleCamp))
        {
            int gemId = spriteMessageVo.gemId;
            if (gemId != 0)
            {
                GemConfigVo configVo = ConfigManager.Ins.Get<GemConfigVo>(gemId);
                if (configVo != null)
                {
                    sLevel = configVo.flaglevel;
                }
            }

            if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().roleid == spriteMessageVo.roleid)
            {
                // The level is spliced into the resource name, e.g. flaglevel 2 gives
                // player_02_self for the local role, and player_02_friend or player_02_enemy for
                // other roles.
                resName = "player_0" + sLevel + "_self";
                spriteName = "icon_zd_0012_01";
            }
            else
            {
                bool isMineSide = false;
                // In a country war, side is decided by attack role rather than by battle camp. The
                // role counts as the local side when it and the local player both attack or both
                // do not. For example, a local attacker and eGroupCamp attack give true, while a
                // local defender and eGroupCamp attack give false.
                if (BattleMgr.Ins.curCityWarType == ECityWarType.CountryWar)
                {
                    bool isAtk = CountryWarMgr.Ins.IsAtkOnCountryWar();
                    isMineSide = isAtk == (spriteMessageVo.eGroupCamp == EGroupCamp.attack);
                }
                else
                {
                    isMineSide = BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), (EGroupCamp)spriteMessageVo.groupCamp);
                }

                if (isMineSide)
                {
                    resName = "player_0" + sLevel + "_friend";
                    spriteName = "icon_zd_0012_03";
                }
                else
                {
                    resName = "player_0" + sLevel + "_enemy";
                    spriteName = "icon_zd_0012_02";
                }
            }
        }
        else
        {
            return;
        }

        GameObject go = LoadManager.Ins.GetInstanceFlag(resName);
        // A missing flag resource falls back to the pool's default model, so the parenting and
        // scaling below still have an object.
        if (go == null)
        {
            LogUtil.LogError_sys("加载旗子模型资源失败---找不到 res : " + resName);
            go = Singleton<MemPoolManager>.Ins.GetDefaultModel();
        }

        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            animator.speed = 0.375f;
        }
        UITool.AddChild(go.transform, creature.GetBindPointTransform(EBindPoint.head));
        // Zeroing the local position after parenting puts the flag exactly on the head bind point.
        go.transform.localPosition = Vector3.zero;

        // The scale is read from PlayerFlagScaleList at level minus one, e.g. level 2 reads
        // list[1]. An index outside the list keeps scale 1. Monster flags stay at level 1 and so
        // read list[0].
        float scale = 1.0f;
        int level = sLevel - 1;
        List<float> list = Singleton<CurConfigManager>.Ins.PlayerFlagScaleList;
        if (0 <= level && level < list.Count)
        {
            scale = list[level];
        }
        go.transform.localScale = Vector3.one * scale;
        creature.flag = go;
        ComponentCreatureSpriteView slgView = MediatorManager.Ins.GetBaseMediator<BattleMediator>().CreateCreatureSprite();
        // The sprite view is created hidden and given the chosen icon before BindMonsterSprite
        // receives it.
        slgView.sp_creature_sprite.SetActive(false);
        slgView.sp_creature_sprite.SetSpriteName(spriteName);
        creature.BindMonsterSprite(slgView);
    }

    /// <summary>
    /// Creates a nation flag for a position. The friend or enemy resource and icon follow whether
    /// eFightRoleCamp matches the local player's battle camp. The flag is shadowed, initialised
    /// with location, parented, placed, turned to the default battle rotation and registered as an
    /// entity.
    /// </summary>
    public PositionNationFlag CreatePositionNationFlag(EGroupCamp eFightRoleCamp, int location, Point point)
    {
        EFlagType resName;
        string spriteName = string.Empty;
        if (BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), eFightRoleCamp))
        {
            resName = EFlagType.nation_friend;
            spriteName = "icon_zd_0013_01";
        }
        else
        {
            resName = EFlagType.nation_enemy;
            spriteName = "icon_zd_0013_02";
        }

        // The enum value's name serves as the resource key passed to LoadManager.
        GameObject go = LoadManager.Ins.GetInstanceFlag(resName.ToString());
        if (go == null)
        {
            LogUtil.LogError_sys("加载旗子模型资源失败---找不到 res : " + resName);
            go = Singleton<MemPoolManager>.Ins.GetDefaultModel();
        }
        AddShadow(go);
        PositionNationFlag entity = new PositionNationFlag();
        entity.Init(go, location);
        UITool.AddChild(go.transform, Battlefield.Ins.tfPositionFlag);
        // The world position is set after parenting, so the map point holds whatever the parent
        // node's transform is.
        entity.Transform.position = Singleton<MapManager>.Ins.ChangePointTo3D(point);
        entity.Rotation = Quaternion.Euler(Const.DEFAULT_BATTLE_ENTITY_ROTATION);
        Battlefield.Ins.AddEntity(entity);

        if (spriteName != string.Empty)
        {
            // The bound flag sprite view shows the chosen icon, and its refresh object is hidden.
            ComponentFlagSpriteView slgView = MediatorManager.Ins.GetBaseMediator<BattleMediator>().CreateFlagSprite();
            slgView.sp_flag_sprite.SetSpriteName(spriteName);
            slgView.go_monster_refresh.SetActive(false);
            entity.BindMonsterSprite(slgView);
        }
        return entity;
    }

    /// <summary>
    /// Creates a player's position flag from the FlagConfigVo keyed by strategicsFlagLevel. A null
    /// message or a missing config returns null and creates nothing. The resource suffix is _self
    /// for the local role, and otherwise _friend or _enemy by battle camp.
    /// </summary>
    public PositionPlayerFlag CreatePlayerPositionFlag(FightRoleMessageVo fightRoleMessageVo, Point point)
    {
        if (fightRoleMessageVo == null)
        {
            return null;
        }

        string resName;
        FlagConfigVo configVo = ConfigManager.Ins.Get<FlagConfigVo>(fightRoleMessageVo.strategicsFlagLevel);
        if (configVo != null)
        {
            if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().roleid == fightRoleMessageVo.roleid)
            {
                resName = configVo.GetFlagResName("_self");
            }
            else
            {
                if (BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), fightRoleMessageVo.eGroupCamp))
                {
                    resName = configVo.GetFlagResName("_friend");
                }
                else
                {
                    resName = configVo.GetFlagResName("_enemy");
                }
            }

            GameObject go = LoadManager.Ins.GetInstanceFlag(resName);
            if (go == null)
            {
                LogUtil.LogError_sys("加载旗子模型资源失败---找不到 res : " + resName);
                go = Singleton<MemPoolManager>.Ins.GetDefaultModel();
            }
            AddShadow(go);

            // The first three characters of eff are dropped before loading, e.g. a 10-character
            // eff yields its last 7. A non-empty eff shorter than three characters makes Substring
            // throw ArgumentOutOfRangeException.
            if (!string.IsNullOrEmpty(configVo.eff))
            {
                AddEffect(go, configVo.eff.Substring(3, configVo.eff.Length - 3), configVo.eff_coordinate);
            }

            // num_coordinate is read as x;y;z and moves the bind_center child, e.g. 0;1.5;0 sets
            // it to (0, 1.5, 0). Any other number of parts is ignored.
            if (!string.IsNullOrEmpty(configVo.num_coordinate))
            {
                string[] coordArr = configVo.num_coordinate.Split(';');
                if (coordArr.Length == 3)
                {
                    Transform tf = go.transform.Find("bind_center");
                    float tmpX = GameUtil.FloatParse(coordArr[0]);
                    float tmpY = GameUtil.FloatParse(coordArr[1]);
                    float tmpZ = GameUtil.FloatParse(coordArr[2]);
                    tf.localPosition = new Vector3(tmpX, tmpY, tmpZ);
                }
            }

            PositionPlayerFlag entity = new PositionPlayerFlag();
            entity.Init(go, fightRoleMessageVo);
            UITool.AddChild(go.transform, Battlefield.Ins.tfPositionFlag);
            entity.Transform.position = Singleton<MapManager>.Ins.ChangePointTo3D(point);
            entity.Rotation = Quaternion.Euler(Const.DEFAULT_BATTLE_ENTITY_ROTATION);
            Battlefield.Ins.AddEntity(entity);
            return entity;
        }
        return null;
    }

    /// <summary>
    /// Places the fixed base model at a map point raised by 0.5 units and shrinks its current scale
    /// by 0.8. It is registered both as a battlefield entity and through BattleMgr.AddSpeBase. A
    /// missing model falls back to the default model.
    /// </summary>
    public void CreateSpeMansterBase(Point point)
    {
        string key = PathUtil.GetCharRelativePath("toushita_dizuo");
        GameObject go = Singleton<MemPoolManager>.Ins.GetInstance(key);
        if (go == null)
        {
            LogUtil.LogError_sys("加载模型资源失败---找不到 res : " + "toushita_dizuo");
            go = Singleton<MemPoolManager>.Ins.GetDefaultModel();
        }

        // Assigning parent directly keeps the world position, and the final position is then set
        // in world space.
        go.transform.parent = Battlefield.Ins.tfMonster;
        SpeMonsterBase baseEntity = new SpeMonsterBase();
        baseEntity.Init(go);
        Battlefield.Ins.AddEntity(baseEntity);
        BattleMgr.Ins.AddSpeBase(baseEntity);
        go.transform.position = Singleton<MapManager>.Ins.ChangePointTo3D(point) + new Vector3(0, 0.5f, 0);
        go.transform.localScale *= 0.8f;
    }

    /// <summary>
    /// Gives each MeshRenderer and SkinnedMeshRenderer under go one extra material slot holding a
    /// fresh shadow material copy, e.g. two materials become three with the shadow last. Reading
    /// materials yields per-renderer instances. Calling this again on the same object adds another
    /// slot.
    /// </summary>
    private void AddShadow(GameObject go)
    {
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            if (r is MeshRenderer || r is SkinnedMeshRenderer)
            {
                Material[] sharedMaterials = r.materials;
                int slen = sharedMaterials.Length;
                Material[] newMaterials = new Material[slen + 1];
                for (int i = 0; i < slen; i++)
                {
                    newMaterials[i] = sharedMaterials[i];
                }
                newMaterials[slen] = Singleton<MemPoolManager>.Ins.GetPlanarShadowIns();
                r.materials = newMaterials;
            }
        }
    }

    /// <summary>
    /// Loads an effect by name, activates it and parents it under the bind_effectPos child.
    /// effectPos in x;y;z form moves that bind point rather than the effect, and any other format
    /// leaves the bind point where it is. A failed load does nothing.
    /// </summary>
    private void AddEffect(GameObject go, string effectName, string effectPos)
    {
        GameObject goEffect = Singleton<EffectManager>.Ins.LoadResourcesEffect(effectName);
        if (goEffect != null)
        {
            goEffect.SetActive(true);
            Transform parent = go.transform.Find("bind_effectPos");
            UITool.AddChild(goEffect.transform, parent);
            string[] coordArr = effectPos.Split(';');
            if (coordArr.Length == 3)
            {
                float tmpX = GameUtil.FloatParse(coordArr[0]);
                float tmpY = GameUtil.FloatParse(coordArr[1]);
                float tmpZ = GameUtil.FloatParse(coordArr[2]);
                parent.localPosition = new Vector3(tmpX, tmpY, tmpZ);
            }
        }
    }

    private void AddAppearEffect(Creature creature)
    {
        Singleton<EffectManager>.Ins.PlayBindEffect("fx_chuchang_yancheng", creature.GetBindPointTransform(EBindPoint.zero));
    }

    /// <summary>
    /// Plays the effect of BuffConfigVo entry 30274 on the creature at that entry's bind point.
    /// Nothing happens if the entry is missing.
    /// </summary>
    public void AddProtectEffect(Creature creature)
    {
        BuffConfigVo buffConfigVo = ConfigManager.Ins.Get<BuffConfigVo>(30274);
        if (buffConfigVo != null)
        {
            creature.PlayEffect(buffConfigVo.effectPath, buffConfigVo.eBindPoint);
        }
    }

    public static readonly GameFactory Ins = new GameFactory();
}
