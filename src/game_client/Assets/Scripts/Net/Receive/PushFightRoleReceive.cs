//推送战场上玩家属性
public class PushFightRoleMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int sceneId;

    [MessageMember(2)]
    public FightRoleMessageVo fightRole;

    public PushFightRoleMessageVo()
    {

    }
}

public class PushFightRoleReceive : BaseReceive
{
    public PushFightRoleReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushFightRoleMessageVo vo = baseMessageVo as PushFightRoleMessageVo;
        // Updates a single role of the scene through UpdateFightRole, passing true as the third
        // argument, while the list push goes through UpdateFightRoleList.
        BattleData.Ins.UpdateFightRole(vo.sceneId,vo.fightRole,true);
    }
}
