/*
 * Large reply whose members PlayerDataRespReceive hands one by one to many client stores. List
 * members numbered below 25 start as empty lists, so the receiver can read their Count without a
 * null check. List members 25 to 29 have no initialiser and stay null until set.
 */
using UnityEngine;
using System.Collections.Generic;

[MessageClassDefindAttribute(20215)]
public class PlayerDataRespMessageVo : BaseMessageVo {
    [MessageMemberAttribute(1)]
    public List<TownMessageVo> citys = new List<TownMessageVo>();

    [MessageMemberAttribute(2)]
    public List<GoveAffProgressInfoMessageVo> progressInfos = new List<GoveAffProgressInfoMessageVo>();

    [MessageMemberAttribute(3)]
    public List<AtkCityVoteInfoMessageVo> acvis = new List<AtkCityVoteInfoMessageVo>();

    [MessageMemberAttribute(4)]
    public List<AtkCityAwardInfoMessageVo> awardInfos = new List<AtkCityAwardInfoMessageVo>();

    [MessageMemberAttribute(5)]
    public List<int> tradecitys = new List<int>();

    [MessageMemberAttribute(6)]
    public TradeQueueMessageVo tradeQueue;

    [MessageMemberAttribute(7)]
    public List<MilitaryMessageVo> militaries = new List<MilitaryMessageVo>();

    [MessageMemberAttribute(8)]
    public MeritMessageVo merit;

    [MessageMemberAttribute(9)]
    public List<DBOActivityInfoMessageVo> activityInfos = new List<DBOActivityInfoMessageVo>();

    /// <summary>
    /// ei is the only record member here created up front, so ExpeditionData.UpdateCurExpedInfo
    /// always gets an instance unless it is replaced.
    /// </summary>
    [MessageMemberAttribute(10)]
    public ExpedInfoMessageVo ei = new ExpedInfoMessageVo();

    [MessageMemberAttribute(11)]
    public List<InsActivityInfoMessageVo> insActivityInfos = new List<InsActivityInfoMessageVo>();

    /// <summary>
    /// The receiver loops over this list by Count and routes each entry by its activity's type, so
    /// it relies on the empty initial list.
    /// </summary>
    [MessageMemberAttribute(12)]
    public List<GetActivityTasksRespMessageVo> activityTasks = new List<GetActivityTasksRespMessageVo>();

    /// <summary>
    /// vitalNum goes to VitalityData.UpdateVitalityValue, while the two task lists below go to
    /// UpdateVitality and UpdateVitalityNum.
    /// </summary>
    [MessageMemberAttribute(13)]
    public int vitalNum;

    [MessageMemberAttribute(14)]
    public List<TaskMessageVo> vitaltasks = new List<TaskMessageVo>();

    [MessageMemberAttribute(15)]
    public List<TaskMessageVo> vitalNumtasks = new List<TaskMessageVo>();

    [MessageMemberAttribute(16)]
    public List<NDItemMessageVo> items = new List<NDItemMessageVo>();

    [MessageMemberAttribute(17)]
    public List<DupInfoMessageVo> dups = new List<DupInfoMessageVo>();


    [MessageMemberAttribute(18)]
    public List<int> dupMTRP = new List<int>();

    [MessageMemberAttribute(19)]
    public ExpedPlayerMessageVo defier;

    /// <summary>
    /// May be null, in which case the receiver leaves the previous value in ThreeKindomsWarData
    /// untouched.
    /// </summary>
    [MessageMemberAttribute(20)]
    public DupWarInfoMessageVo dupWar;

    [MessageMemberAttribute(21)]
    public GAGatherApplyInfoMessageVo gaGatherApplyInfoMessageVo;


    /// <summary>
    /// Member numbers jump from 21 to 23 here; this value is passed unchanged to
    /// CountryWarMgr.SetCountryWarEndTime.
    /// </summary>
    [MessageMemberAttribute(23)]
    public int contrywarRemaingTime;


    [MessageMemberAttribute(24)]
    public ConquerMessageVo conquerMessageVo;



    /// <summary>
    /// With no initialiser this is null unless set, and it is passed as is to
    /// PrestigeShopData.SetStoreBuyInfo.
    /// </summary>
    [MessageMemberAttribute(25)]
    public List<StoreBuyInfoMessage> storeBuyInfos;

    [MessageMemberAttribute(26)]
    public List<StoreInfo> storeInfos;

    /// <summary>
    /// Also null unless set, and handed as is to MonthCardData.UpdateMonthCard.
    /// </summary>
    [MessageMemberAttribute(27)]
    public List<MonthCardMessageVo> monthCards;

    /// <summary>
    /// Passed together with achivePointTasks in a single AchieveData.SetAchieveInfo call.
    /// </summary>
    [MessageMemberAttribute(28)]
    public List<TaskMessageVo> achiveTasks;

    [MessageMemberAttribute(29)]
    public List<TaskMessageVo> achivePointTasks;

    [MessageMemberAttribute(30)]
    public FiefSalaryMessageVo fiefSalaryMessageVo;


    [MessageMemberAttribute(31)]
    public MonthLoginMessageVo monthLoginmesssVo;
}
