/*
 * Award content reply: award id, city id, rank and a csvIds list that starts empty.
 */
using System.Collections.Generic;
public class GetAtkCityAwardContentRespMessageVo : BaseMessageVo
{
	[MessageMember(1)]
	public long id;

	[MessageMember(2)]
	public int cityId;

	[MessageMember(3)]
	public int rank;

	[MessageMember(4)]
	public List<int> csvIds = new List<int>();
}
