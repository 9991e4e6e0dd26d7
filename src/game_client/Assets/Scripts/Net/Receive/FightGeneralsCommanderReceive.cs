/*
 * Forwards a scene's general cooldown push to the battle mediator. The sceneId and the
 * generalTypes and generalCommands lists are passed exactly as received, and this handler makes no
 * scene check and does no other processing.
 */
using System.Collections.Generic;

//推送战斗武将当前战法冷却时间
public class FightGeneralsCommanderMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int sceneId;

    [MessageMember(2)]
    public List<int> generalTypes = new List<int>();

    [MessageMember(3)]
    public List<int> generalCommands = new List<int>();

    public FightGeneralsCommanderMessageVo()
    {

    }
}

public class FightGeneralsCommanderReceive : BaseReceive
{
    public FightGeneralsCommanderReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        FightGeneralsCommanderMessageVo vo = baseMessageVo as FightGeneralsCommanderMessageVo;
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().FightGeneralsCommander(vo.sceneId,vo.generalTypes,vo.generalCommands);
    }
}
