/// <summary>
/// Defines the leave-scene request, which holds a type and the scene to leave, and its memberless
/// reply. The success handler has an empty body, so a confirmed leave changes no client state in
/// this code.
/// </summary>
public class PlayerLeaveSceneReqSendVo : BaseSendVo
{
    /// <summary>
    /// 0：点击新战斗类型离开（每次战斗活动增加一种类型，用于服务器隔离具体战斗场景）
    /// </summary>
    [MessageMember(1)]
    public int type;

    /// <summary>
    /// 离开场景
    /// </summary>
    [MessageMember(2)]
    public int sceneId;

    public PlayerLeaveSceneReqSendVo()
    {

    }
}

public class PlayerLeaveSceneRespMessageVo : BaseMessageVo
{
    public PlayerLeaveSceneRespMessageVo()
    {

    }
}

public class PlayerLeaveSceneReceive : BaseReceive
{
    public PlayerLeaveSceneReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
    }
}
