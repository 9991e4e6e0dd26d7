/*
 * Routes a ranking page reply to its owner. The one-day, one-city and two-city war rankings and
 * the report ranking go to CountryWarData; every other type goes to RankData.UpdateVo, which
 * stores the page and refreshes the rank views.
 */
using System;

/// <summary>
///获取指定类型排行榜信息返回
/// </summary>
public class GetRankRespReceive:BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetRankRespMessageVo getRankRespMessageVo = baseMessageVo as GetRankRespMessageVo;
        LogUtil.Log_sl("返回数据量："+getRankRespMessageVo.ranklist.Count);
        if (getRankRespMessageVo.type == (int)RankTagType.CityWarOneDayRankType)
        {
            CountryWarData.Ins.UpdateWarRank(getRankRespMessageVo);
            return;
        }
        // Both city-war ranking types share one CountryWarData update.
        if(getRankRespMessageVo.type== (int)RankTagType.CityWarTwoCityRankType|| getRankRespMessageVo.type == (int)RankTagType.CityWarOneCityRankType)
        {
            CountryWarData.Ins.UpdateGameCountryRank(getRankRespMessageVo);
            return;
        }
        if(getRankRespMessageVo.type== (int)RankTagType.ReporterRankType)
        {
            CountryWarData.Ins.UpdateReportRank(getRankRespMessageVo);
            return;
        }
        RankData.Ins.UpdateVo(getRankRespMessageVo);
    }
}
