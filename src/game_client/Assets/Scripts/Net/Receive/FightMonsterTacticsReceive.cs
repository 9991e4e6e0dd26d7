using System;

//军营怪战法功法冷却时间
public class FightMonsterTacticsMessageVo : BaseMessageVo
{
    /// <summary>
    /// 所在业务场景
    /// </summary>
    [MessageMember(1)]
    public int sceneId;

    /// <summary>
    /// 开始时间
    /// </summary>
    [MessageMember(2)]
    public DateTime startTime;

    /// <summary>
    /// 结束时间
    /// </summary>
    [MessageMember(3)]
    public DateTime endTime;

    public FightMonsterTacticsMessageVo()
    {

    }
}
public class FightMonsterTacticsReceive : BaseReceive
{
    public FightMonsterTacticsReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        FightMonsterTacticsMessageVo vo = baseMessageVo as FightMonsterTacticsMessageVo;
        // Forwards the cooldown window unchanged, without comparing sceneId with the current scene
        // first.
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().FightMonsterTactics(vo);
    }
}
