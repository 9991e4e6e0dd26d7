/*
 * Message that holds a single email record.
 */
using UnityEngine;

public class PushMailDataMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public EmailMessageVo mail;
}
