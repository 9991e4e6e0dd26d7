/*
 * Assistant state snapshot sent by the server. PrivilegeAssistantData.InitData consumes it to fill
 * privilege tabs, building and affair switches, and pending attack-city awards.
 */
using UnityEngine;
using System.Collections.Generic;

public class AideInfoMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<int> privilege = new List<int>();
    [MessageMemberAttribute(2)]
    public List<int> buildSwitch = new List<int>();
    [MessageMemberAttribute(3)]
    public List<int> goveAffSwitch = new List<int>();
    [MessageMemberAttribute(4)]
    public List<GetAtkCityAwardContentRespMessageVo> atkCityAwards = new List<GetAtkCityAwardContentRespMessageVo>();
}
