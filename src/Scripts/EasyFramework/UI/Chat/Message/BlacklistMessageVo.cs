/// <summary>
/// 推送黑名单: 黑名单中的一个玩家 (399038)
/// </summary>
public class BlacklistMessageVo : BaseMessageVo
{
    /// <summary>
    /// Dictionary key in ChatData; adding the same id again overwrites it.
    /// </summary>
    [MessageMember(1)]
    public long roleId;
    [MessageMember(2)]
    public string roleName;
    /// <summary>
    /// Appended to the portrait sprite prefix in the blacklist view.
    /// </summary>
    [MessageMember(3)]
    public int imageId;
}
