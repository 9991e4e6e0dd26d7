/// <summary>
/// An outgoing monthly sign-in request naming the day to sign.
/// </summary>
public class MonthLoginReqSendVo : BaseSendVo {
	
	[MessageMemberAttribute(1)]
	public int dayOfMonth;//”int 4 签到哪一天”
	
	public MonthLoginReqSendVo() : base(){
	}
}
