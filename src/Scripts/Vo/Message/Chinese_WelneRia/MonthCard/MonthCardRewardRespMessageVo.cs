/*
 * The reply to a reward claim: the updated card state, the items granted and the changed
 * resources, all applied by MonthCardRewardRespReceive.
 */
using System.Collections.Generic;



public class MonthCardRewardRespMessageVo : BaseMessageVo {
	
	[MessageMemberAttribute(1)]
	public MonthCardMessageVo card;//”MonthCardMessageVo  月卡信息-只会发给单个玩家”
	[MessageMemberAttribute(2)]
	public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();//”ShowItemMessageVo  道具信息，见枚举230001-31”
	[MessageMemberAttribute(3)]
	public ResourceMessageVo resource;//”ResourceMessageVo  资源信息”
	
	public MonthCardRewardRespMessageVo() : base(){
	}
}
