/*
 * A request with a type and an email id, and its reply with changed emails, items to display and
 * resources. The tags are 1 for mails, 2 for showItems and 3 for resource, whatever the
 * declaration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReceiveEmailsSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public int type;
    [MessageMemberAttribute(2)]
    public long emailId;
}

public class ReceiveEmailsMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(3)]
    public ResourceMessageVo resource;
    [MessageMemberAttribute(1)]
    public List<EmailMessageVo> mails = new List<EmailMessageVo>();
    [MessageMemberAttribute(2)]
    public List<ShowItemMessageVo> showItems = new List<ShowItemMessageVo>();
}
