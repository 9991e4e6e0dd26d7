/// <summary>
/// Network message with one last-unlocked stage id per war line; readers treat 0 as nothing
/// unlocked yet.
/// </summary>
public class DupWarInfoMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int lastUnlockMainTaskId1;

    [MessageMember(2)]
    public int lastUnlockMainTaskId2;

    [MessageMember(3)]
    public int lastUnlockMainTaskId3;

    public DupWarInfoMessageVo()
    {
    }
}
