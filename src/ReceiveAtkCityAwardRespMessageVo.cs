/*
 * Claim reply: granted items (list starts empty), a resource record, and the city and reward ids
 * it concerns.
 */
using System.Collections.Generic;
public class ReceiveAtkCityAwardRespMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();

	[MessageMember(2)]
	public ResourceMessageVo resource;

	[MessageMember(3)]
	public int cityId;

	[MessageMember(4)]
	public long rewardId;
}
