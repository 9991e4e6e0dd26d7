/*
 * Hands the vote list to VoteData.UpdateVote, which adds, updates or removes per-city entries.
 */
using UnityEngine;

public class GetAtkCityTaskVotesInfoRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetAtkCityTaskVotesInfoRespMessageVo respMessage = baseMessageVo as GetAtkCityTaskVotesInfoRespMessageVo;
        VoteData.Ins.UpdateVote(respMessage.acvis);
    }

}
