/*
 * Loads the list reply into EmailData one record at a time, firing the add or update delegate for
 * each.
 */
using UnityEngine;

public class EmailsGetReceive : BaseReceive
{
    public EmailsGetReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        EmailsGetMessageVo emailsGetMessageVo = baseMessageVo as EmailsGetMessageVo;

        EmailData.Ins.UpdateEmail(emailsGetMessageVo.mails);
    }
}
