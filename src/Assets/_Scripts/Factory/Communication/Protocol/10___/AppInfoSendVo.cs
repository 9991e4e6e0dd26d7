/// <summary>
/// App-info request that sends resource version, code version and channel as message members 1 to
/// 3.
/// </summary>
public class AppInfoSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int resVersion;

    [MessageMember(2)]
    public int codeVersion;

    [MessageMember(3)]
    public int channel;

    public AppInfoSendVo()
        : base()
    {

    }
}
