/// <summary>
/// 登录发送协议
/// </summary>
public class LoginSendVo : BaseSendVo
{
    [MessageMember(1)]
    public string username;

    [MessageMember(2)]
    public string pwd;

    [MessageMember(3)]
    public string userid;

    [MessageMember(4)]
    public string token;
    
    /// <summary>
    /// channel and subChannel are long here, while RegisterSendVo and AppInfoSendVo send channel as
    /// int.
    /// </summary>
    [MessageMember(5)]
    public long channel;

    [MessageMember(6)]
    public long subChannel;

    /// <summary>
    /// Message member 14; members 7 to 13 are not used in this class.
    /// </summary>
    [MessageMember(14)]
    public string extraMessage;

    public LoginSendVo()
        : base()
    {

    }
}
