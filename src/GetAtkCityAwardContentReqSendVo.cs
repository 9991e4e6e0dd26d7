/************************************************************************* 
* 发送：请求攻城领地奖励详细信息
**************************************************************************/
public class GetAtkCityAwardContentReqSendVo : BaseSendVo
{
	/// <summary>
	/// The only field sent: the id of the award whose content is wanted, in slot 1.
	/// </summary>
	[MessageMember(1)]
	public long awardId;
}
