/*
 * Carries the full player list of one battle scene. Each entry is a FightRoleMessageVo with id,
 * name, level, camps, state, location and an auto flag. The handler passes the scene id and the
 * list unchanged to BattleData.UpdateFightRoleList.
 */
using System.Collections.Generic;

//推送战场上玩家列表
public class FightRoleMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public long roleid;

    [MessageMember(2)]
    public string rolename;

    [MessageMember(3)]
    public int level;

    [MessageMember(4)]
    public int imageId;

    [MessageMember(5)]
    public int battleCamp;

    [MessageMember(6)]
    public int state;

    [MessageMember(7)]
    public int location;

    [MessageMember(8)]
    public int strategicsFlagLevel;

    [MessageMember(9)]
    public int groupCamp;//阵营(1-影)

    [MessageMember(10)]
    public int sceneID;

    [MessageMember(11)]
    public bool auto;//自动战斗

    public FightRoleMessageVo()
    {

    }

    /// <summary>
    /// Derived from battleCamp, not groupCamp. A battleCamp of 2 yields (EGroupCamp)2 whatever
    /// groupCamp holds, and an int with no matching enum member is still cast.
    /// </summary>
    public EGroupCamp eGroupCamp { get { return (EGroupCamp)battleCamp; } }
}

public class PushFightRoleListMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int sceneId;

    [MessageMember(2)]
    public List<FightRoleMessageVo> fightRoles = new List<FightRoleMessageVo>();

    public PushFightRoleListMessageVo()
    {

    }
}

public class PushFightRoleListReceive : BaseReceive
{
    public PushFightRoleListReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushFightRoleListMessageVo vo = baseMessageVo as PushFightRoleListMessageVo;
        BattleData.Ins.UpdateFightRoleList(vo.sceneId,vo.fightRoles);
    }
}
