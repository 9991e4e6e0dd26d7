/*
 * Handles the reply in a fixed order: it updates the emails first, then the resources, and then
 * opens one item tip for each entry in showItems. Every tip gets the same float arguments.
 */
using UnityEngine;

public class ReceiveEmailsReceive : BaseReceive
{
    public ReceiveEmailsReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReceiveEmailsMessageVo receiveEmailsMessageVo = baseMessageVo as ReceiveEmailsMessageVo;

        EmailData.Ins.UpdateEmail(receiveEmailsMessageVo.mails);

        ResourceData.Ins.UpdateResource(receiveEmailsMessageVo.resource);

        foreach (ShowItemMessageVo showItemMessageVo in receiveEmailsMessageVo.showItems)
        {
            MediatorManager.Ins.OpenTipItemMediator(showItemMessageVo.itemId, showItemMessageVo.itemNum, 3f, 0.5f, 0f, -200f);
        }
    }
}
