/// <summary>
/// Unlock reply: the updated wheel disc and the slot positions just unlocked.
/// </summary>
public class UnlockWheelDiscSlotMessageVo : BaseMessageVo
{
    //纹印盘
    [MessageMember(1)]
    public WheelDiscMessageVo wheelDisc;
    //解锁的槽位
    [MessageMember(2)]
    public int[] unlockslotIds;
}
