/// <summary>
/// A server push that carries this month's sign-in record.
/// </summary>
public class PushMonthLoginMessageVo : BaseMessageVo {
	
	[MessageMemberAttribute(1)]
	public MonthLoginMessageVo monthLogin;//”MonthLoginMessageVo  本月登录信息”
	
	public PushMonthLoginMessageVo() : base(){
	}
}
