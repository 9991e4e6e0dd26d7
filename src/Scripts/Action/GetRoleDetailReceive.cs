/*
 * Casts the role detail reply and shows its detail record through RoleIntroMediator.ShowRoleInfo,
 * storing nothing.
 */
using UnityEngine;

public class GetRoleDetailReceive : BaseReceive {

	public GetRoleDetailReceive()
	{
		
	}
	
	protected override void ProcessDataSuccess (BaseMessageVo baseMessageVo)
	{
        GetRoleDetailMessageVo pdvm = (GetRoleDetailMessageVo)baseMessageVo;
        MediatorManager.Ins.GetBaseMediator<RoleIntroMediator>().ShowRoleInfo(pdvm.detail);
    }
}
