/// <summary>
/// The server's reply to an exp flag request, carrying the resulting flag and updated resources.
/// </summary>
public class UseExpFlagRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public ExpFlagMessageVo flag;
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
