/*
 * Applies the camp-choice reply and then carries on with login.
 */
using UnityEngine;

public class PlayerCampReceive : BaseReceive {

	public PlayerCampReceive()
	{
		
	}

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PlayerCampMessageVo pcmv = (PlayerCampMessageVo)baseMessageVo;

        // Rewards and resources are stored first; then the player data request goes out and the
        // chat connection starts, the same two calls PlayerEnterReceive makes when a camp is
        // already set.
        ItemData.Ins.UpdateItem(pcmv.rewards);
        ResourceData.Ins.UpdateResource(pcmv.res);

        

        RoleData.Ins.SendPlayerDataReq();
        RoleData.Ins.ConnectChatServer();

    
    }
}
