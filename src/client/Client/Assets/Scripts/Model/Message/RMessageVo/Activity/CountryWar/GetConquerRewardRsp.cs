/// <summary>
/// Empty request sent by ConquerData.SendGetRewardsReq to claim the conquest reward.
/// </summary>
public class GetConquerRewardReq : BaseSendVo
{

}
