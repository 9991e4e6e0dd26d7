/// <summary>
/// 领取军功 (309004)
/// </summary>
public class MeritRewardMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public MeritMessageVo merit;
}
