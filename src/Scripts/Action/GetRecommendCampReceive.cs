/*
 * Handles the recommended-camp reply by opening the camp selection view and then giving it the
 * whole message.
 */
using UnityEngine;

public class GetRecommendCampReceive : BaseReceive {

	public GetRecommendCampReceive()
	{
		
	}

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetRecommendCampMessageVo grcmv = (GetRecommendCampMessageVo)baseMessageVo;

        // RealOpen runs before SetRecommendCamp, so the mediator is already open when the
        // recommendation reaches it.
        MediatorManager.Ins.GetBaseMediator<CampSelectMediator>().RealOpen();
        LogUtil.Log_sl("recommend camp =" + grcmv.recommendCamp);
        MediatorManager.Ins.GetBaseMediator<CampSelectMediator>().SetRecommendCamp(grcmv);
    }
}
