/*
 * Server notification carrying one newly added attack-city award, handled by
 * AideAtkCityAwardAddNotifyReceive.
 */
using UnityEngine;

public class AideAtkCityAwardAddNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public GetAtkCityAwardContentRespMessageVo award;
}
