/*
 * Request to claim one attack-city award by id, built by SendReceiveAideAtkCityAwardReq.
 */
using UnityEngine;

public class ReceiveAideAtkCityAwardReqSendVo : BaseSendVo
{
    [MessageMemberAttribute(1)]
    public long awardId;
}
