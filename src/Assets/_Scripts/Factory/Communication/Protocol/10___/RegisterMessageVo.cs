/// <summary>
/// 注册信息
/// </summary> 
public class RegisterMessageVo : BaseMessageVo
{
    ///<summary>此userid是本地生成的账号id，tomcat服返回用于方便客户端识别</summary>
    [MessageMember(1)]
    public long userid;

    /// <summary>
    /// Only chains to the base, so userid stays 0 until assigned; RegisterReceive shows it in a
    /// tip.
    /// </summary>
    public RegisterMessageVo()
        : base()
    {
    }
}
