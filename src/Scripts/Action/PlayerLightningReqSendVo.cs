
/// <summary>
/// Request carrying two ints, x and y.
/// </summary>
[MessageClassDefindAttribute(11404)]
public class PlayerLightningReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int x;
    [MessageMemberAttribute(2)]
    public int y;
}
