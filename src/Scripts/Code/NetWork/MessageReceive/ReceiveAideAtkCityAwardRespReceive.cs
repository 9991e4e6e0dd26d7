/*
 * Handles the reply to an award claim: shows an item tip for each reward, updates resources, then
 * removes the claimed award from local data.
 */
using UnityEngine;

public class ReceiveAideAtkCityAwardRespReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReceiveAideAtkCityAwardRespMessageVo resp = baseMessageVo as ReceiveAideAtkCityAwardRespMessageVo;

        foreach (ShowItemMessageVo siMessageVo in resp.awards)
        {
            // Opens one tip per awarded item, in list order.
            MediatorManager.Ins.OpenTipItemMediator(siMessageVo.itemId, siMessageVo.itemNum);
        }

        ResourceData.Ins.UpdateResource(resp.res);

        // An id of -1 clears every stored award. An unknown id only logs an error, and removal
        // listeners are not called.
        PrivilegeAssistantData.Ins.DeleteAtkTownReward(resp.deleteAwardId);
    }
}
