/*
 * Request and reply shapes for deleting emails: the request carries a type and an email id, and
 * the reply carries a list of email records.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelEmailsSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int type;
    [MessageMemberAttribute(2)]
    public long emailId;
}

public class DelEmailsMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<EmailMessageVo> mails = new List<EmailMessageVo>();
}
