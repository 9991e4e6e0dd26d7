/*
 * Passes the pushed monthly sign-in record to MonthLoginData.UpdateCurMonthLoginData.
 */
using UnityEngine;

public class PushMonthLoginReceive : BaseReceive {
	
	public PushMonthLoginReceive() : base(){}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo) {
		PushMonthLoginMessageVo monthLoginMessageVo = baseMessageVo as PushMonthLoginMessageVo;
		MonthLoginData.Ins.UpdateCurMonthLoginData(monthLoginMessageVo.monthLogin);
	}
}
