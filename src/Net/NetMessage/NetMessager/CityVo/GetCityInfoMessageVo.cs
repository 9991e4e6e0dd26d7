/*
 * Wraps one CityInfoMessageVo, which GetCityInfoReceive passes to WorldData.UpdateTownItemInfo.
 */
using UnityEngine;

public class GetCityInfoMessageVo : BaseMessageVo
{
    //当前城池的信息
    [MessageMember(1)]
    public CityInfoMessageVo cityInfo;
}
