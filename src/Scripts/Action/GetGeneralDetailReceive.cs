/*
 * Casts the general detail reply and passes its general record to
 * GeneralIntroMediator.ShowGeneralIntro, storing nothing else.
 */
using UnityEngine;

public class GetGeneralDetailReceive : BaseReceive {

	public GetGeneralDetailReceive()
	{
		
	}
	
	protected override void ProcessDataSuccess (BaseMessageVo baseMessageVo)
	{
        GetGeneralDetailMessageVo ggdmv = (GetGeneralDetailMessageVo)baseMessageVo;
		 MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowGeneralIntro(ggdmv.general);
  
        

    }
}
