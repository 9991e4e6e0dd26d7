/************************************************************************* 
* 发送：接收攻城奖励，点击领取奖励
**************************************************************************/
public class ReceiveAtkCityAwardReqSendVo : BaseSendVo
{
	/// <summary>
	/// The only field sent: the id of the award to claim, in slot 1.
	/// </summary>
	[MessageMember(1)]
	public long awardId;
}
