/// <summary>
/// A request with an equipment id to forge, and its reply with the resulting equipment and the
/// updated resources.
/// </summary>
public class EquipForgeSendVo : BaseSendVo
{
    public EquipForgeSendVo()
    {

    }

    [MessageMemberAttribute(1)]
    public int equipsId;
}

public class EquipForgeMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public EquipMessageVo equip;
    [MessageMemberAttribute(2)]
    public ResourceMessageVo resource;
}
