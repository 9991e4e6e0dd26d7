/// <summary>
/// 删除黑名单 (314006)
/// </summary>
public class BlackListDelMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public long roleId;
}
