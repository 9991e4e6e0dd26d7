/// <summary>
/// 聊天玩家信息 (600008)
/// </summary>
public class ChatUserInfoMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public long roleId;
    [MessageMember(2)]
    public int level;
    /// <summary>
    /// 战力
    /// </summary>
    [MessageMember(3)]
    public int fighting;
}
