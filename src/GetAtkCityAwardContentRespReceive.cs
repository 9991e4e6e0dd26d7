/*
 * Passes an award content reply to AtkTownRewardData.UpdateAtkTownReward, the same method name the
 * notification handler calls with a different argument type.
 */
using UnityEngine;
public class GetAtkCityAwardContentRespReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetAtkCityAwardContentRespMessageVo getAtkCityAwardContentRespMessageVo = baseMessageVo as GetAtkCityAwardContentRespMessageVo;
        AtkTownRewardData.Ins.UpdateAtkTownReward(getAtkCityAwardContentRespMessageVo);
        
    }
}
