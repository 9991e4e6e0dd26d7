/// <summary>
/// Change response whose only field, the role, is message member 1.
/// </summary>
public class ChangeArmyFlagRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public RoleMessageVo role;

    public ChangeArmyFlagRespMessageVo()
    {

    }
}
