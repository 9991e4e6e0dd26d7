/// <summary>
/// A server push that carries a single month card's state.
/// </summary>
public class MonthCardPushMessageVo : BaseMessageVo {
	
	[MessageMemberAttribute(1)]
	public MonthCardMessageVo card;//”MonthCardMessageVo  月卡信息”
	
	public MonthCardPushMessageVo() : base(){
	}
}
