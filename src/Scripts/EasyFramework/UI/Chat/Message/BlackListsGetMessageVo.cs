/*
 * Reply carrying the full blacklist, which replaces the stored one entirely.
 */
using System.Collections.Generic;

/// <summary>
/// 请求黑名单列表 (314002)
/// </summary>
public class BlackListsGetMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public List<BlacklistMessageVo> blacklists = new List<BlacklistMessageVo>();
}
