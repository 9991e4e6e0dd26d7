/// <summary>
/// 用户
/// </summary> 
public class UserMessageVo : BaseMessageVo
{
    /// <summary>用户id</summary>
    [MessageMember(1)]
    public long userid;

    /// <summary>最近选择的服务器列表。服务器之间用,分隔</summary>
    [MessageMember(2)]
    public string recentServerIndexArr;

    /// <summary>账号</summary>
    [MessageMember(3)]
    public string account;

    /// <summary>
    /// construct
    /// </summary>
    public UserMessageVo()
        : base()
    {

    }
}
