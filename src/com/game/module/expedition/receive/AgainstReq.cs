
/// <summary>
/// Defines an empty request that accepts a challenge, and a reply that returns the updated
/// expedition info.
/// </summary>
public class AgainstReqSendVo : BaseSendVo
{
}
public class AgainstRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public ExpedInfoMessageVo ei;
}
