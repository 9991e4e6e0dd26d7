/// <summary>
/// An outgoing claim request for a month card's reward, built by SendMonthCardRewardReq.
/// </summary>
public class MonthCardRewardReqSendVo : BaseSendVo {
	
	[MessageMemberAttribute(1)]
	public int cardId;//”int 4”
	
	public MonthCardRewardReqSendVo() : base(){
	}
}
