
/// <summary>
/// Reply with one role detail record, which GetRoleDetailReceive shows through RoleIntroMediator.
/// </summary>
[MessageClassDefindAttribute(20233)]
public class GetRoleDetailMessageVo : BaseMessageVo
{

    /// <summary>
    /// 详细信息
    /// </summary>
    [MessageMemberAttribute(1)]
    public RoleDetailMessageVo detail;
}
