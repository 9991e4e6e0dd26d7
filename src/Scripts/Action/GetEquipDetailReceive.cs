/*
 * Handles the equipment detail reply by casting the base message and showing its equip record
 * through EquipInfoMediator.
 */
using UnityEngine;

public class GetEquipDetailReceive : BaseReceive {

	public GetEquipDetailReceive()
	{
		
	}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetEquipDetailMessageVo gedmv = (GetEquipDetailMessageVo)baseMessageVo;
        MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(gedmv.equip);
     
    
    
    }
}
