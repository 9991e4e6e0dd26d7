/// <summary>
/// 游戏服通知网关服，让网关服更新区服信息
/// </summary>
public class GateNotfiyReceive : BaseReceive
{
    /// <summary>
    /// There is no ProcessDataSuccess override, so receiving this runs only BaseReceive's own
    /// handling.
    /// </summary>
    public GateNotfiyReceive()
        : base()
    {

    }
}
