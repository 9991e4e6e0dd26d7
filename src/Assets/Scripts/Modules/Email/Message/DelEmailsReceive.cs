/*
 * Applies a delete reply by passing its records to EmailData, where the operate field of each
 * record decides between removal and update.
 */
using UnityEngine;

public class DelEmailsReceive : BaseReceive
{
    public DelEmailsReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        DelEmailsMessageVo delEmailsMessageVo = baseMessageVo as DelEmailsMessageVo;

        EmailData.Ins.UpdateEmail(delEmailsMessageVo.mails);
    }
}
