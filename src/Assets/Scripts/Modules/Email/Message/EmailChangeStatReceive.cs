/*
 * Hands the single changed email from a state-change reply to EmailData, which fires the update
 * delegate when the email is already stored.
 */
using UnityEngine;

public class EmailChangeStatReceive : BaseReceive
{
    public EmailChangeStatReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        EmailChangeStatMessageVo emailChangeStatMessageVo = baseMessageVo as EmailChangeStatMessageVo;

        EmailData.Ins.UpdateEmail(emailChangeStatMessageVo.mail);
    }
}
