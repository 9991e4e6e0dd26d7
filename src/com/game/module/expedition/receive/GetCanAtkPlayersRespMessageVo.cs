/*
 * Defines an empty request for attackable players and a reply listing them as ExpedPlayerMessageVo
 * entries.
 */
using System.Collections.Generic;

public class GetCanAtkPlayersReqSendVo : BaseSendVo
{
}
public class GetCanAtkPlayersRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public List<ExpedPlayerMessageVo> players = new List<ExpedPlayerMessageVo>();
}
