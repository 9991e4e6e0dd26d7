/*
 * An empty request for the email list, and the reply that carries the returned email records.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmailsGetSendVo : BaseSendVo
{
    public EmailsGetSendVo()
    {

    }
}

public class EmailsGetMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<EmailMessageVo> mails = new List<EmailMessageVo>();
}
