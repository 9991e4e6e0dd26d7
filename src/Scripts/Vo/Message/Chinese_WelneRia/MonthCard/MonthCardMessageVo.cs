/// <summary>
/// One month card's type, remaining days and claim status. InitInfo builds a client placeholder
/// whose days come from config record 1 and whose stats is -1.
/// </summary>
public class MonthCardMessageVo : BaseMessageVo {
	
	[MessageMemberAttribute(1)]
	public int cardid;//”int 4 月卡类型”
	[MessageMemberAttribute(2)]
	public int days;//”int 4 剩余天数1-终身卡 周期卡”
	[MessageMemberAttribute(3)]
	public int stats;//”int 4 状态0-未领取1-领取过”
	
	public MonthCardMessageVo() : base(){
	}

	public void InitInfo(int cardId) {
		this.cardid = cardId;
		MonthCardConfigVo vo = ConfigManager.Ins.Get<MonthCardConfigVo>(1);
		if (vo != null) {
			days = vo.day; // 1-终身卡 周期卡
			stats = -1;
		}
	}
}
