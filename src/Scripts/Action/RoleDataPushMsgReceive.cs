/*
 * Applies a pushed role record, refreshes the fief button when a listener is set, and forwards a
 * non-zero guide step.
 */
using UnityEngine;

public class RoleDataPushMsgReceive : BaseReceive {

	public RoleDataPushMsgReceive()
	{
		
	}
	
	protected override void ProcessDataSuccess (BaseMessageVo baseMessageVo)
	{
        RoleDataPushMsgMessageVo rdpmmv = (RoleDataPushMsgMessageVo)baseMessageVo;

        RoleData.Ins.UpdateCurRole(rdpmmv.role);

        // The delegate is optional, so it is called only when it has been assigned.
        if (FiefBuildingData.Ins.UpdateFiefBtnShowDelegate != null)
        {
            FiefBuildingData.Ins.UpdateFiefBtnShowDelegate();
        }

        // A step of 0 is not forwarded to GuideMgr.
        if (rdpmmv.role.step != 0 )
        {
            GuideMgr.Ins.ReceiveStep(rdpmmv.role.step);
        }

    }
}
