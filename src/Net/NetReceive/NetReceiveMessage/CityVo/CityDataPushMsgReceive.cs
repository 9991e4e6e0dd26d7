/*
 * Forwards the broadcast list of TownMessageVo entries to WorldData.UpdateCityDataPushMsg in one
 * call.
 */
using UnityEngine;

public class CityDataPushMsgReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        CityDataPushMsgMessageVo messageVo = baseMessageVo as CityDataPushMsgMessageVo;
        WorldData.Ins.UpdateCityDataPushMsg(messageVo.citys);
    }
}
