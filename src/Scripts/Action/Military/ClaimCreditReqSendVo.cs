/// <summary>
/// 请求领取军功 (309021): KS 可领取时领取
/// </summary>
public class ClaimCreditReqSendVo : BaseSendVo
{
}
