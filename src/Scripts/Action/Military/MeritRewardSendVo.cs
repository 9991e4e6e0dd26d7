/// <summary>
/// 领取军功 (309003): 本级军功已满, 领取奖励升到下一级
/// </summary>
public class MeritRewardSendVo : BaseSendVo
{
}
