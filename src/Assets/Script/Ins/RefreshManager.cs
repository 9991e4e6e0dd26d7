/*
 * Creates battle creatures from config ids or from server sprite messages and places them on the
 * grid. RefreshCreature picks a factory method by battle camp. InitCreature then copies camp,
 * role, hp and position from the message, while walls go through InitCreatureWall and may be
 * registered with BattleMgr. The sim methods create a leader or a wall locally, using Battlefield
 * instance ids as uids.
 */
using UnityEngine;

public class RefreshManager : Singleton<RefreshManager>
{
    public RefreshManager()
    {
    }

    public void RefreshLeaderSim(Point point, int id, EBattleCamp eBattleCamp, EGroupCamp eGroupCamp)
    {
        // When no empty cell is found the result is Point.Zero and no leader is created.
        Point emptyPoint = Singleton<AStarNavigation>.Ins.FindEmptyPoint(point, 3);
        if (emptyPoint != Point.Zero)
        {
            Creature c = GameFactory.Ins.CreateLeader(id, eBattleCamp, Battlefield.Ins.GetInstanceID());
            c.bornPoint = emptyPoint;
            NavigationUtil.SetPosition(c, c.bornPoint);

            c.eGroupCamp = eGroupCamp;
        }
    }

    public void RefreshWallSim(int id, EBattleCamp eBattleCamp, EGroupCamp eGroupCamp)
    {
        // The eBattleCamp argument goes to CreateWall, which ignores it and uses player_def; the
        // casts below rely on CreateWall returning a CityWall.
        Creature c = CreateWall(id, eBattleCamp, Battlefield.Ins.GetInstanceID());
        c.eGroupCamp = eGroupCamp;
        ((CityWall)c).InitGroup();
        BattleMgr.Ins.InitWall((CityWall)c);
    }

    public void RefreshCreature(SpriteMessageVo vo)
    {
        EBattleCamp eBattleCamp = vo.eBattleCamp;
        Creature c;
        // A camp outside all branches creates nothing; helper monsters keep vo.location while
        // guard monsters get 0.
        if (eBattleCamp == EBattleCamp.wall)
        {
            var wall = GameFactory.Ins.CreateCityWall(vo.spriteId, eBattleCamp, vo.id);
            InitCreatureWall(wall, vo);
        }
        else if (eBattleCamp == EBattleCamp.monster_help_atk || eBattleCamp == EBattleCamp.monster_help_def)
        {
            c = GameFactory.Ins.CreateMonster(vo.spriteId, eBattleCamp, vo.id, vo.location);
            InitCreature(c, vo);
        }
        else if (eBattleCamp == EBattleCamp.monster_guard)
        {
            c = GameFactory.Ins.CreateMonster(vo.spriteId, eBattleCamp, vo.id, 0);
            InitCreature(c, vo);
        }
        else if (eBattleCamp == EBattleCamp.player_atk || eBattleCamp == EBattleCamp.player_def || eBattleCamp == EBattleCamp.player_guard)
        {
            // Leaders take their camp from vo.battleCamp cast to the enum rather than from
            // vo.eBattleCamp.
            c = GameFactory.Ins.CreateLeader(vo.spriteId, (EBattleCamp)vo.battleCamp, vo.id);
            InitCreature(c, vo);
        }

    }

    /// <summary>
    /// Current hp comes from the message and maximum hp from the wall's config; BattleMgr.InitWall
    /// is called only for the attack or def group camps.
    /// </summary>
    private void InitCreatureWall(CityWall c, SpriteMessageVo vo)
    {
        c.eGroupCamp = vo.eGroupCamp;
        c.eNationCamp = (ENationCamp)vo.camp;
        c.InitGroup();
        c.InitAttribute(vo.hp, c.creatureConfigVo.hp);

        if (vo.eGroupCamp == EGroupCamp.attack || vo.eGroupCamp == EGroupCamp.def)
        {
            BattleMgr.Ins.InitWall(c);
        }
    }

    private void InitCreature(Creature c, SpriteMessageVo vo)
    {
        c.location = vo.location;
        c.eGroupCamp = vo.eGroupCamp;
        c.eNationCamp = (ENationCamp)vo.camp;
        c.roleId = vo.roleid;
        c.creatureInfo.SetFightRole(vo);
        // Both current and maximum hp come from the message.
        c.InitAttribute(vo.hp, vo.hp);

        // Sprites and flag are created before the creature is positioned on its born cell.
        GameFactory.Ins.CreateSpriteAndFlag(c, vo);

        c.bornPoint = vo.curPoint;
        NavigationUtil.SetPosition(c, c.bornPoint);

        // Creatures whose config mon_type is 11 are raised by 0.15 after placement.
        if (c.creatureConfigVo.mon_type == 11)
        {
            c.Position += new Vector3(0, 0.15f, 0);
        }
    }

    private Creature CreateWall(int spriteId, EBattleCamp eBattleCamp, long uid)
    {
        return GameFactory.Ins.CreateCityWall(spriteId, EBattleCamp.player_def, uid);
    }

    public void Update(float deltaTime)
    {
    }
}
