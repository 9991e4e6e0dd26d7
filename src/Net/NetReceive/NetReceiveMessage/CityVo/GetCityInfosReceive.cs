/*
 * Passes the whole list of CityInfoMessageVo to WorldData.UpdateCityInfos in one call.
 */
using UnityEngine;

public class GetCityInfosReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetCityInfosMessageVo messageVo = baseMessageVo as GetCityInfosMessageVo;
        WorldData.Ins.UpdateCityInfos(messageVo.cityInfos);        
    }
}
