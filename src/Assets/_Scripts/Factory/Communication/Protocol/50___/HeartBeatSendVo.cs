/// <summary>
/// Heartbeat request with no fields; sending it is the whole signal.
/// </summary>
public class HeartBeatSendVo : BaseSendVo
{
    public HeartBeatSendVo()
        : base()
    {

    }
}
