/*
 * Recall notice payload; team is numbered 1 though declared last, as in
 * RecallGuardGeneralMessageVo.
 */
using System.Collections.Generic;

public class RecallNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(2)]
    public GeneralMessageVo general;
    [MessageMemberAttribute(3)]
    public int position;
    [MessageMemberAttribute(1)]
    public List<GuardMessageVo> team = new List<GuardMessageVo>();

}
