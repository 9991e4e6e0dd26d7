/// <summary>
/// 请求加入黑名单 (314003)
/// </summary>
public class BlackListAddSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long roleId;
}
