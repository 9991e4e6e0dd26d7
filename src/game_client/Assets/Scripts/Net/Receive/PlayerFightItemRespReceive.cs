//玩家战斗中使用单个道具 城战 时代战场 野外战显示占领道具tip
public class PlayerFightItemReqSendVo : BaseSendVo
{
    /// <summary>
    /// 城战 道具id
    /// </summary>
    [MessageMember(1)]
    public int itemId;

    /// <summary>
    /// 增援 具体地点
    /// </summary>
	[MessageMember(2)]
	public int location;

    public PlayerFightItemReqSendVo()
    {

    }
}

/// <summary>
/// Declares no members, so the reply only signals success.
/// </summary>
public class PlayerFightItemRespMessageVo : BaseMessageVo
{
    public PlayerFightItemRespMessageVo()
    {

    }
}

public class PlayerFightItemRespReceive : BaseReceive
{
    public PlayerFightItemRespReceive()
    {

    }

    /// <summary>
    /// Success only notifies listeners through BattleData.Ins.OnBattleUseItem, and nothing happens
    /// when no handler is attached.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PlayerFightItemRespMessageVo vo = baseMessageVo as PlayerFightItemRespMessageVo;

        //战斗中使用道具的刷新
        if (BattleData.Ins.OnBattleUseItem != null) BattleData.Ins.OnBattleUseItem();
    }
}
