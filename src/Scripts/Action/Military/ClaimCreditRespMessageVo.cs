/// <summary>
/// 请求领取军功 (309022)
/// </summary>
public class ClaimCreditRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public MeritMessageVo merit;
}
