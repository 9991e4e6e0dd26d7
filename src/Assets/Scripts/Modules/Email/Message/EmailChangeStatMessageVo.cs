/*
 * A request carrying one email id, and its reply carrying the changed email record.
 */
using UnityEngine;

public class EmailChangeStatSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public long emailId;
}

public class EmailChangeStatMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public EmailMessageVo mail;
}
