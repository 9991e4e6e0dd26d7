/*
 * Passes the one city's info from the reply to WorldData.UpdateTownItemInfo.
 */
using UnityEngine;
/// <summary>
/// 获取某个城池信息
/// </summary>
public class GetCityInfoReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetCityInfoMessageVo messageVo = baseMessageVo as GetCityInfoMessageVo;
        WorldData.Ins.UpdateTownItemInfo(messageVo.cityInfo);
    }
}
