/*
 * The recall request sends only the position; the reply returns the whole team, the general, the
 * position and resources.
 */
using System.Collections.Generic;

public class RecallGuardGeneralSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int position;

}

public class RecallGuardGeneralMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<GuardMessageVo> team = new List<GuardMessageVo>();
    [MessageMemberAttribute(2)]
    public GeneralMessageVo general;
    [MessageMemberAttribute(3)]
    public int position;
    [MessageMemberAttribute(4)]
    public ResourceMessageVo resource;

}
