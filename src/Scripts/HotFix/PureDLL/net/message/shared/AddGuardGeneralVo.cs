/*
 * Add-guard request and reply. The request carries general type, zero-based position and one-based
 * duration choice; the reply returns the role, the whole team and the general.
 */
using System.Collections.Generic;

public class AddGuardGeneralSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int generalType;
    [MessageMemberAttribute(2)]
    public int position;
    [MessageMemberAttribute(3)]
    public int timeIndex;

}

public class AddGuardGeneralMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public RoleMessageVo role;
    [MessageMemberAttribute(2)]
    public List<GuardMessageVo> team = new List<GuardMessageVo>();
    [MessageMemberAttribute(3)]
    public GeneralMessageVo general;

}
