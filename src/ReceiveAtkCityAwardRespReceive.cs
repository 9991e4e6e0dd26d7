/************************************************************************* 
* 是否领取攻城奖励
**************************************************************************/

using System.Collections.Generic;
using UnityEngine;
public class ReceiveAtkCityAwardRespReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReceiveAtkCityAwardRespMessageVo receiveAtkCityAwardRespMessageVo = baseMessageVo as ReceiveAtkCityAwardRespMessageVo;
        // Resources are updated first, before the reward entry is dropped and item tips open.
        ResourceData.Ins.UpdateResource(receiveAtkCityAwardRespMessageVo.resource);
        // The claimed reward is removed from the dictionary keyed by reward id, and the map's
        // reward button refreshed, only when an entry was present, so a repeated reply for the
        // same id changes nothing here.
        if (AtkTownRewardData.Ins.dicAtkTownRewardType_Vo.ContainsKey(receiveAtkCityAwardRespMessageVo.rewardId))
        {
            AtkTownRewardData.Ins.dicAtkTownRewardType_Vo.Remove(receiveAtkCityAwardRespMessageVo.rewardId);
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshAtkTownRewardBtnShow();
        }
        
        // Opens one item tip per granted item, in list order; an empty list opens none.
        foreach (var item in receiveAtkCityAwardRespMessageVo.items)
        {
            MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum);
        }
        // The town view is refreshed with the reward id only when the map has a view for this
        // city; otherwise just a log line is written.
        if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View.ContainsKey(receiveAtkCityAwardRespMessageVo.cityId))
        {
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View[receiveAtkCityAwardRespMessageVo.cityId].RefreshRewardUI(receiveAtkCityAwardRespMessageVo.rewardId);
        }
        else
        {
            LogUtil.Log_chq("攻城奖励没有该城池id:" + receiveAtkCityAwardRespMessageVo.cityId);
        }

    }
}
