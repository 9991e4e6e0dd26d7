/*
 * Applies one email record to EmailData, so an open email window adds, updates or removes the
 * matching row.
 */
using UnityEngine;

public class PushMailDataReceive : BaseReceive
{
    public PushMailDataReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushMailDataMessageVo pushMailDataMessageVo = baseMessageVo as PushMailDataMessageVo;

        EmailData.Ins.UpdateEmail(pushMailDataMessageVo.mail);
    }
}
