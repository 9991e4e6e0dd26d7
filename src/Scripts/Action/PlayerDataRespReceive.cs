/*
 * Applies the big player data reply. World, vote, trade, military, activity, expedition, conquest,
 * shop and achievement stores are filled, the loading bar is set to three quarters, and each
 * activity task set is routed by its activity's type. The game is then entered, and when the guide
 * is unfinished, camp selection is first closed, the world opened and the progress bar finished.
 * Vitality, fief, instance, arena, war, gather, month card, salary and month login data are filled
 * only after that entry call.
 */
using UnityEngine;
using System;

public class PlayerDataRespReceive : BaseReceive {

	public PlayerDataRespReceive()
	{
	}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {

        PlayerDataRespMessageVo pdrmv = (PlayerDataRespMessageVo)baseMessageVo;

        WorldData.Ins.UpdateTown(pdrmv.citys);
        WorldData.Ins.UpdateGetGoveAffProgress(pdrmv.progressInfos);

        VoteData.Ins.UpdateVote(pdrmv.acvis);
        AtkTownRewardData.Ins.UpdateAtkTownReward(pdrmv.awardInfos);

        TradeData.Ins.UpdateTradeVo(pdrmv.tradecitys);
        TradeData.Ins.UpdateTradeQueue(pdrmv.tradeQueue);

        // PlayerEnterReceive leaves the bar at 0.3; this raises it to 0.75 partway through
        // applying the data.
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().SetProgressBarValue(0.75f);

        MilitaryExploitsData.Ins.UpdateMilitarysInfo(pdrmv.militaries);
        MilitaryExploitsData.Ins.UpdateMeritInfo(pdrmv.merit);
        DBOActivityData.Ins.UpdateActivity(pdrmv.activityInfos);
        InsideActivityData.Ins.UpdateActivity(pdrmv.insActivityInfos);


        ExpeditionData.Ins.UpdateCurExpedInfo(pdrmv.ei);

        ConquerData.Ins.UpdateCurConquerMsg(pdrmv.conquerMessageVo);


        PrestigeShopData.Ins.SetStoreBuyInfo(pdrmv.storeBuyInfos);
       
        PrestigeShopData.Ins.SetNextResetTime(pdrmv.storeInfos);

        AchieveData.Ins.SetAchieveInfo(pdrmv.achiveTasks, pdrmv.achivePointTasks);

        // Each entry is looked up by activityId in ActivityData, and an entry whose activity is
        // not found there is skipped without error.
        for (int i = 0; i < pdrmv.activityTasks.Count; i++)
        {
            BaseActVo baseActVo = ActivityData.Ins.get(pdrmv.activityTasks[i].activityId);

            if (baseActVo != null)
            {
                // The switch chooses both the store and the order of updates for each type, and
                // every task update in this loop passes true.
                var type = baseActVo.type;
                switch (type)
                {
                    // For this type, other data is stored before the tasks, the reverse of the
                    // SevenDayHappy and ArmyFlag order.
                    case ActivityType.ThreeVisitGrassHouse:
                        InsideActivityData.Ins.UpdateOtherData(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].otherData);
                        InsideActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        break;

                    case ActivityType.PeachSworn:
                        InsideActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        break;
                    // CaoChongWeigh, GrassBoatBorrowArrow and SevenCaptureMH entries are looked
                    // up, but nothing is stored for them.
                    case ActivityType.CaoChongWeigh:
                        break;
                    case ActivityType.SliverTreasury:
                        InsideActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        break;
                    case ActivityType.GrassBoatBorrowArrow:
                        break;

                    case ActivityType.HardWorkingWarBook:
                        InsideActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        break;

                    case ActivityType.GemShopTroops:
                        InsideActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        break;

                    // Tasks go through SortUtil.Sort before UpdateActivityTasks, as they also do
                    // for ArmyFlag.
                    case ActivityType.SevenDayHappy:
                        SortUtil.Sort(pdrmv.activityTasks[i].tasks);
                        InsideActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        InsideActivityData.Ins.UpdateOtherData(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].otherData);
                        break;
                    case ActivityType.ArmyFlag:
                        SortUtil.Sort(pdrmv.activityTasks[i].tasks);
                        InsideActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        InsideActivityData.Ins.UpdateOtherData(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].otherData);
                        break;
                    case ActivityType.SevenCaptureMH:
                        break;
                    // Every type not listed goes to DBOActivityData rather than
                    // InsideActivityData, with other data stored before the tasks.
                    default:
                        DBOActivityData.Ins.UpdateOtherData(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].otherData);
                        DBOActivityData.Ins.UpdateActivityTasks(pdrmv.activityTasks[i].activityId, pdrmv.activityTasks[i].tasks, true);
                        break;
                }

            }
        }

        // With an unfinished guide the camp view is closed, the world opened and the progress bar
        // completed before entering; with a finished guide only StartEnterGame runs.
        if (!GuideMgr.Ins.IsGuideComplete())
        {
            MediatorManager.Ins.GetBaseMediator<CampSelectMediator>().Close(null);
            MediatorManager.Ins.OpenWorld();
            MediatorManager.Ins.GetBaseMediator<ProgressMediator>().ProgressComplete();
            MediatorManager.Ins.StartEnterGame();

        }
        else
        {
            MediatorManager.Ins.StartEnterGame();

        }


        // Everything from here down is stored after StartEnterGame has already been called in
        // either branch.
        VitalityData.Ins.UpdateVitality(pdrmv.vitaltasks);
        VitalityData.Ins.UpdateVitalityNum(pdrmv.vitalNumtasks);
        VitalityData.Ins.UpdateVitalityValue(pdrmv.vitalNum);

        FiefBuildingData.Ins.InitFiefBuildingData(pdrmv.items);
        InstanceData.Ins.UpdateInstanceType(pdrmv.dups);

        ArenaData.Ins.InitRedPointData(pdrmv.dupMTRP);

        ExpeditionData.Ins.UpdateCurExpedPlayer(pdrmv.defier);

        // A null dupWar leaves curLastUnlockDupWarInfoVo as it was instead of clearing it.
        if (pdrmv.dupWar != null)
        {
            ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo = pdrmv.dupWar;
        }
        
        InteralRefreshData.Ins.UpdateGAGatherApplyInfo(pdrmv.gaGatherApplyInfoMessageVo);


        CountryWarMgr.Ins.SetCountryWarEndTime(pdrmv.contrywarRemaingTime);


        MonthCardData.Ins.UpdateMonthCard(pdrmv.monthCards);

        FiefSalaryData.Ins.UpdateFiefSalary(pdrmv.fiefSalaryMessageVo);


        MonthLoginData.Ins.UpdateCurMonthLoginData(pdrmv.monthLoginmesssVo);

    }

}
