/// <summary>
/// A request asking the server to use a military flag in the given scene.
/// </summary>
public class UseMilitaryFlagReqSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int sceneid;
}
