/*
 * Shows the lightning effect from the reply, but only in the scene it names.
 */
using UnityEngine;

public class PlayerLightningRespReceive : BaseReceive {

	public PlayerLightningRespReceive()
	{
		
	}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{
        PlayerLightningRespMessageVo pemv = (PlayerLightningRespMessageVo)baseMessageVo;   
        // Replies for any other scene are dropped, compared against the curSceneId that
        // PlayerEnterReceive sets on entering.
        if (BattleMgr.Ins.curSceneId == pemv.scenceid)
        {
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().SetLightEffectShow(pemv.x, pemv.y);
        }
	}

}
