/// <summary>
/// The server's reply to a military flag request, carrying the resulting flag and updated
/// resources.
/// </summary>
public class UseMilitaryFlagRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public MilitiaryFlagMessageVo flag;
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
