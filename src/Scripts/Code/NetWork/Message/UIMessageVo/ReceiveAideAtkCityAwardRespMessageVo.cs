/*
 * Reply to an award claim: the granted items, updated resources, and the award id that
 * DeleteAtkTownReward removes locally.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReceiveAideAtkCityAwardRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<ShowItemMessageVo> awards = new List<ShowItemMessageVo>();
    [MessageMemberAttribute(2)]
    public ResourceMessageVo res;
    [MessageMemberAttribute(3)]
    public long deleteAwardId;//-1为删除全部
}
