/*
 * The month's sign-in record: the signed days, today's make-up count, which scales the resign
 * cost, and the accumulated reward index, where -1 skips the claim.
 */
using System.Collections.Generic;



public class MonthLoginMessageVo : BaseMessageVo {
	
	[MessageMemberAttribute(1)]
	public List<int> hadSignDayList = new List<int>();//”Integer”
	[MessageMemberAttribute(2)]
	public int dayReSignTimes;//”int 4 当天补签的次数”
	[MessageMemberAttribute(3)]
	public int acSignRewardIndex;//”int 4 累积签到领取的奖励下标”
	
	public MonthLoginMessageVo() : base(){
	}
}
