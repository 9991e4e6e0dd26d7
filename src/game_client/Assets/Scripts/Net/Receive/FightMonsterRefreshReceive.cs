using System;

//推送怪物刷新
public class FightMonsterRefreshMessageVo : BaseMessageVo
{
    /// <summary>
    /// 所在业务场景
    /// </summary>
    [MessageMember(1)]
    public int sceneId;

    /// <summary>
    /// 怪物id
    /// </summary>
    [MessageMember(2)]
    public int monsterId;

    /// <summary>
    /// 怪物血量
    /// </summary>
    [MessageMember(3)]
    public int num;

    /// <summary>
    /// 开始时间
    /// </summary>
    [MessageMember(4)]
    public DateTime startTime;

    /// <summary>
    /// 结束时间
    /// </summary>
    [MessageMember(5)]
    public DateTime endTime;

    /// <summary>
    /// 怪物等级，1-级别1；2-级别2；3-级别3，后续可扩展
    /// </summary>
    [MessageMember(6)]
    public int type;

    /// <summary>
    /// 怪物出生地
    /// </summary>
    [MessageMember(7)]
    public int location;

    /// <summary>
    /// 怪物人数
    /// </summary>

    [MessageMember(8)]
    public int people;

    public FightMonsterRefreshMessageVo()
    {

    }
}

/// <summary>
/// Pushed when a monster refreshes; the start and end times arrive as DateTime values.
/// </summary>
public class FightMonsterRefreshReceive : BaseReceive
{
    public FightMonsterRefreshReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        FightMonsterRefreshMessageVo vo = baseMessageVo as FightMonsterRefreshMessageVo;
        // The whole message goes to BattleMediator, and sceneId is not compared with the current
        // scene here.
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().FightMonsterRefresh(vo);
    }
}
