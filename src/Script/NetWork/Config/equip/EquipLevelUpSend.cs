/// <summary>
/// Reinforce request that carries the equipment id and a type value.
/// </summary>
public class EquipLevelUpSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long id;
    [MessageMember(2)]
    public int type;
}
