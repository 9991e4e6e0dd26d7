/// <summary>
/// Star-up request that carries only the equipment's unique id.
/// </summary>
public class EquipStarUpSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long id;
}
