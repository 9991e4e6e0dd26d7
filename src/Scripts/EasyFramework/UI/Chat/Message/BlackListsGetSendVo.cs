/// <summary>
/// 请求黑名单列表 (314001)
/// </summary>
public class BlackListsGetSendVo : BaseSendVo
{
}
