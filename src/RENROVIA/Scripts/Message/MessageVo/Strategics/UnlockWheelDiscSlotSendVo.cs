/// <summary>
/// Request to unlock one slot position on one wheel disc.
/// </summary>
public class UnlockWheelDiscSlotSendVo : BaseSendVo
{
    //纹印盘ID
    [MessageMember(1)]
    public int wheelDiscId;
    //纹印槽位置
    [MessageMember(2)]
    public int wheelDiscSlotId;
}
