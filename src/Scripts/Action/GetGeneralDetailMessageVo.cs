
/// <summary>
/// Reply with one general's detail record, which GetGeneralDetailReceive passes to
/// GeneralIntroMediator.
/// </summary>
[MessageClassDefindAttribute(20233)]
public class GetGeneralDetailMessageVo : BaseMessageVo
{

    /// <summary>
    /// 详细信息
    /// </summary>
    [MessageMemberAttribute(1)]
    public GeneralDetailMessageVo general;
}
