/*
 * Batch of per-city vote entries, applied in order by VoteData.UpdateVote.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetAtkCityTaskVotesInfoRespMessageVo : BaseMessageVo {
    //进军信息
    [MessageMember(1)]     
    public List<AtkCityVoteInfoMessageVo> acvis = new List<AtkCityVoteInfoMessageVo>();
}
