
/// <summary>
/// Pairs the challenge request, which carries a target player id and server id, with its reply,
/// which returns that opponent and the updated expedition info.
/// </summary>
public class ChallengeReqSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long playerid;
    [MessageMember(2)]
    public int serverid;
}
public class ChallengeRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public ExpedPlayerMessageVo ep;
    [MessageMember(2)]
    public ExpedInfoMessageVo ei;
}
