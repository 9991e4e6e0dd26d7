/// <summary>
/// On each heartbeat reply, refreshes the game socket's heartbeat state through SocketManager; the
/// message content is ignored.
/// </summary>
public class HeartBeatReceive : BaseReceive
{
    public HeartBeatReceive()
        : base()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        LANDETOR.Net.SocketManager.Ins.socketGame.UpdateHeartBeat();
    }
}
