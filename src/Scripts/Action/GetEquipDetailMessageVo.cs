
/// <summary>
/// Reply carrying one equipment record, which GetEquipDetailReceive hands to EquipInfoMediator.
/// </summary>
[MessageClassDefindAttribute(20237)]
public class GetEquipDetailMessageVo : BaseMessageVo
{
    /// <summary>
    /// 详细信息
    /// </summary>
    [MessageMemberAttribute(1)]
    public EquipMessageVo equip;
}
