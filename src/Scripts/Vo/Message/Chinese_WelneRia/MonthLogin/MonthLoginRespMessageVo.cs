/*
 * The reply to a sign-in. It gives the signed day, changed resources and granted rewards, plus a
 * flag telling a make-up sign (1) apart from a daily sign (0).
 */
using System.Collections.Generic;



public class MonthLoginRespMessageVo : BaseMessageVo {
	
	[MessageMemberAttribute(1)]
	public int dayOfMonth;//”int 4 本次签到哪一天”
	[MessageMemberAttribute(2)]
	public ResourceMessageVo resource;//”ResourceMessageVo  玩家资源\/只把变化的资源发给客户端”
	[MessageMemberAttribute(3)]
	public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();//”List<ShowItemMessageVo>  签到获得的奖励”
	[MessageMemberAttribute(4)]
	public int resign;//”int 4 是否为补签1-补签0-每日签到”
	
	public MonthLoginRespMessageVo() : base(){
	}
}
