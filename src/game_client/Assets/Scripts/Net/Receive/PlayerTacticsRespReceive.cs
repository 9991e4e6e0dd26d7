//玩家释放战法
public class PlayerTacticsReqSendVo : BaseSendVo
{
    /// <summary>
    /// 类型：1战法 2功法
    /// </summary>
    [MessageMember(1)]
    public int type;

    public PlayerTacticsReqSendVo()
    {

    }
}

public class PlayerTacticsRespMessageVo : BaseMessageVo
{
    public PlayerTacticsRespMessageVo()
    {

    }
}

public class PlayerTacticsRespReceive : BaseReceive
{
    public PlayerTacticsRespReceive()
    {

    }

    /// <summary>
    /// A confirmed cast changes no client state here. The request's type is not echoed back, so
    /// every successful cast plays the same sound.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        //播放战法施法音效
        SoundManager.Ins.sePlayer.PlaySE("ui_xiangyingzhanfa");
    }
}
