/// <summary>
/// 玩家请求战斗增值
/// </summary>
public class PlayerFightHelperSendVo : BaseSendVo
{
    public PlayerFightHelperSendVo()
    {

    }
}

/// <summary>
/// Neither the request nor this reply declares any message member, and the success handler below
/// changes no state and shows nothing.
/// </summary>
public class PlayerFightHelperMessageVo : BaseMessageVo
{
    public PlayerFightHelperMessageVo()
    {

    }
}
public class PlayerFightHelperReceive : BaseReceive
{
    public PlayerFightHelperReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PlayerFightHelperMessageVo vo = baseMessageVo as PlayerFightHelperMessageVo;
    }
}
