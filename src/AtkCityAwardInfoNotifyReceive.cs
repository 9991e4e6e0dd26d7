/************************************************************************* 
* 通知：攻城结果发放奖励
**************************************************************************/

using UnityEngine;
public class AtkCityAwardInfoNotifyReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        AtkCityAwardInfoNotifyMessageVo atkCityAwardInfoNotifyMessageVo = baseMessageVo as AtkCityAwardInfoNotifyMessageVo;
        // The notification's single award record goes straight to
        // AtkTownRewardData.UpdateAtkTownReward; no panel is refreshed here.
        AtkTownRewardData.Ins.UpdateAtkTownReward(atkCityAwardInfoNotifyMessageVo.info);
    }
}
