/*
 * Applies the enter-game reply by starting the loading bar and filling every player store from the
 * message. The guide is set up once those stores are filled, and the next login step is then
 * picked from the role's camp and the guide state. The SDK enter-server call and the aide data
 * come last.
 */
using UnityEngine;
using System;

public class PlayerEnterReceive : BaseReceive {

	public PlayerEnterReceive()
	{
		
	}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
	{

        // Progress starts before the message is even cast, so the loading view is already up while
        // the stores fill.
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().StartProgress(Singleton<Language>.Ins.PreloadWav, null);
        PlayerEnterMessageVo pemv = (PlayerEnterMessageVo)baseMessageVo;

        FlagData.Ins.UpdateArmyFlag(pemv.armyFlagVo);

        RoleData.Ins.UpdateCurRole(pemv.role);
        // Same conversion as in PlayerCreateReceive, giving seconds since the Unix epoch in local
        // time, truncated by the cast.
        DateTime timeStamp = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long second = (long)(pemv.role.createTime - timeStamp).TotalSeconds;
        RoleData.Ins.CreateRoleTime = second;

        GeneralData.Ins.UpdateGeneral(pemv.generals);
        GeneralData.Ins.UpdateTeam(pemv.team);
        EquipData.Ins.UpdateEquip(pemv.equips);
        ItemData.Ins.UpdateItem(pemv.items);
        GemData.Ins.UpdateGem(pemv.gems);
        BuildingData.Ins.UpdateBuilding(pemv.builds);
        // Extended technology is refreshed right after buildings are stored and before the
        // military technology ids are applied.
        BuildingTechnologyData.Ins.UpdateExtendTechnology();
        BuildingTechnologyData.Ins.UpdateMilitaryTechnology(pemv.techIds);
        StrategicsData.Ins.UpdateStrategics(pemv.stras);
        StrategicsData.Ins.UpdateGlobalProperty(pemv.straProps);
        BattleMgr.Ins.curSceneId = pemv.sceneId;
        RechargeData.Ins.UpdateRecharge(pemv.rgInfo);

        EmailData.Ins.UpdateEmail(pemv.mails);
        RecruitData.Ins.UpdateRecruitGeneralInfo(pemv.recruitGeneralInfos);
        RecruitData.Ins.UpdateRecruitRenownInfo(pemv.recruitRenownInfo);
        HandbookData.Ins.UpdateTaskMessageVo(pemv.tasks);

        GeneralData.Ins.RobGeneralEnqueue(pemv.generalRobInfos);

        GuardData.Ins.UpdateGuard(pemv.guardInfos);

        GrainPrintingData.Ins.UpdateWheelDiscs(pemv.wheelDiscs);
        GrainPrintingData.Ins.UpdateGrainPrintings(pemv.grainPrintings);

        BuildingData.Ins.UpdateBuildEventGlobalParas(pemv.buildEventInfo);

        MonthLoginData.Ins.UpdateModule(pemv.closeModule);


        // Runs after all the stores above are filled and before IsGuideComplete is read below.
        GuideMgr.Ins.Init();


           
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().SetProgressBarValue(0.3f);
        // A non-zero camp sends the player data request and connects chat. With no camp but a
        // finished guide, the camp picker opens. Otherwise the game is entered directly.
        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().camp != 0)
        {
            //choose camp is complete
            RoleData.Ins.SendPlayerDataReq();
            RoleData.Ins.ConnectChatServer();
        }
        else if (GuideMgr.Ins.IsGuideComplete())
        {
            MediatorManager.Ins.GetBaseMediator<CampSelectMediator>().Open();
        }
        else {

            MediatorManager.Ins.StartEnterGame();

        }


        if (Singleton<VestMgr>.Ins.IsRenrovoAndroidMother())
        {
            SdkMgr.Ins.EnterServer(RoleData.Ins.GetRoleSdkDate(SdkMgr.ESdkSendType.EnterServer));
        }

        PrivilegeAssistantData.Ins.InitData(pemv.aideInfo);
    }


}
