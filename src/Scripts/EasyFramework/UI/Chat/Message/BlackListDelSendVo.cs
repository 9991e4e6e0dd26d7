/// <summary>
/// 删除黑名单 (314005)
/// </summary>
public class BlackListDelSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long roleId;
}
