/*
 * Marks the pushed privilege ids as open tabs through PrivilegeAssistantData, which then notifies
 * its listeners.
 */
using UnityEngine;

public class PrivilegeUpdateNotifyReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PrivilegeUpdateNotifyMessageVo resp = baseMessageVo as PrivilegeUpdateNotifyMessageVo;

        // This path only ever opens tabs; ids that are missing from the list are not closed.
        PrivilegeAssistantData.Ins.UpdatePrivilegeOpenTabData(resp.privilege);
    }
}
