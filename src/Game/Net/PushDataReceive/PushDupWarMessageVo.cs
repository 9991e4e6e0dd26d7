/// <summary>
/// Push message that carries the per-line unlock data as member 1.
/// </summary>
public class PushDupWarMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public DupWarInfoMessageVo dupwar;

    public PushDupWarMessageVo()
    {
    }
}
