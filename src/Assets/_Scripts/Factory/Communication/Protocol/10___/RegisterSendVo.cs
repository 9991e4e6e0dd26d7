/// <summary>
/// 注册发送
/// </summary>
public class RegisterSendVo : BaseSendVo
{
    /// <summary>账号</summary>
    [MessageMember(1)]
    public string username = string.Empty;
    /// <summary>密码</summary>
    [MessageMember(2)]
    public string pwd = string.Empty;
    /// <summary>
    /// Channel id, message member 3. Unlike this field, username and pwd start as empty strings
    /// rather than null.
    /// </summary>
    [MessageMember(3)]
    public int channel;

    public RegisterSendVo() : base()
    {
    }
}
