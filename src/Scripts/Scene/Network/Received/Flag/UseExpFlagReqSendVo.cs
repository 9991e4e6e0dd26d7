/// <summary>
/// A request asking the server to use an exp flag in the given scene.
/// </summary>
public class UseExpFlagReqSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int sceneid;
}
