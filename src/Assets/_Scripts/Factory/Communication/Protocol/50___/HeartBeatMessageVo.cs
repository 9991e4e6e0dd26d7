/// <summary>
/// Empty heartbeat reply body; HeartBeatReceive acts on its arrival and reads no fields.
/// </summary>
public class HeartBeatMessageVo : BaseMessageVo
{
    /// <summary>
    /// construct
    /// </summary>
    public HeartBeatMessageVo()
        : base()
    {

    }
}
