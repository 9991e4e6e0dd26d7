/// <summary>
/// 请求加入黑名单 (314004)
/// </summary>
public class BlackListAddMessageVo : BaseMessageVo
{
    /// <summary>
    /// The added role; ChatData.AddBlacklist ignores it when null.
    /// </summary>
    [MessageMember(1)]
    public BlacklistMessageVo blacklist;
}
