/// <summary>
/// 获取指定类型排行线面信息返回
/// </summary>
public class GetRankMetaRespReceive:BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetRankMetaRespMessageVo getRankMetaRespMessageVo = baseMessageVo as GetRankMetaRespMessageVo;
        // Meta for the two-city war ranking goes to CountryWarData, so it never replaces
        // RankData.curRankVo or triggers a page request.
        if (getRankMetaRespMessageVo.type == (int)RankTagType.CityWarTwoCityRankType)
        {
            CountryWarData.Ins.UpdateMyRankInGame(getRankMetaRespMessageVo);
            return;
        }
        RankData.Ins.UpdateVo(getRankMetaRespMessageVo);
    }
}
