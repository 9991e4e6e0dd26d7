/*
 * Runs a step-by-step new-player guide driven by config rows keyed by step id. A single shared
 * instance keeps the current step and its row in sync through the CurGuideStep setter. Init turns
 * the step the server reports as completed into a resume step, and Start then calls ProcessStep.
 * ProcessStep either moves on at once when CheckStepComplete finds the step's condition already
 * met, or reopens screens, focuses the map and shows guide UI for the step type and view type.
 * Steps advance through NextStep along nextid, or through ReceiveStep when the server reports a
 * step. The end marker 9999999 sends a final opt and calls GuideComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuideMgr {
    /// <summary>
    /// Every caller reads and changes the same guide state through this one instance, so Reset is
    /// the only way to clear it.
    /// </summary>
    public static readonly GuideMgr Ins = new GuideMgr();

    /// <summary>
    /// Assign it through CurGuideStep so the row is reloaded. Reset and the default branch of
    /// ProcessSpecialStep touch the field directly.
    /// </summary>
    private int curGuideStep;
    private GuideConfigVo curGuideConfigVo;
    /// <summary>
    /// Set only by Start and cleared only by Reset. Until it is set, NeedSendStep returns false for
    /// every outgoing message.
    /// </summary>
    private bool isGuideStart;
    /// <summary>
    /// Set after the first OpenMediator call in ProcessStep and cleared only by Reset, so the
    /// restartMediator screens are reopened once per session and not on every step.
    /// </summary>
    private bool isOpenMediator;
    /// <summary>
    /// Set only in GuideComplete. Once set, Start, NextStep and NeedSendStep do nothing or return
    /// false until Reset clears it.
    /// </summary>
    private bool isGuideComplete;
    /// <summary>
    /// Reset does not touch this flag, so its value carries over when the guide is reset and
    /// started again.
    /// </summary>
    private bool isShowFakeSupply;

    public string curGuideDialogSoundName = string.Empty;

    /// <summary>
    /// GuideComplete calls this through ?.Invoke, once per completion, so it may stay null when
    /// nothing needs the notice.
    /// </summary>
    public System.Action updateGuideCompleteDelegate;

    /// <summary>
    /// The setter keeps the step id and its config row together. If ConfigManager has no row for
    /// the id, the row can be null, and the methods below check for that before use.
    /// </summary>
    public int CurGuideStep {
        get => curGuideStep;
        private set {
            curGuideStep = value;
            curGuideConfigVo = ConfigManager.Ins.Get<GuideConfigVo>(value);
        }
    }

    /// <summary>
    /// Read-only view of the row loaded by the CurGuideStep setter; it changes whenever the step is
    /// assigned.
    /// </summary>
    public GuideConfigVo CurGuideConfigVo => curGuideConfigVo;

    public bool IsShowFakeSupply {
        get => isShowFakeSupply;
        set => isShowFakeSupply = value;
    }

    /// <summary>
    /// Must run before Start. It picks the first step to process from the current role's saved
    /// step, and with no role it treats the guide as finished.
    /// </summary>
    public void Init() {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo == null) {
            GuideComplete();
            return;
        }
        // The server value is the last step the player completed, not the one to show next.
        int completeStep = roleMessageVo.step;
        LogUtil.Log_sl("<color=green>服务器发送的新手步骤: " + completeStep + "</color>");
        // 9999999 is the same marker that GuideComplete writes, so a finished player goes straight
        // to the completed state.
        if (completeStep == 9999999) {
            GuideComplete();
        } else if (completeStep == 0) {
            // A step of 0 means nothing has been completed yet, so the guide starts at its first
            // row, 1001000.
            CurGuideStep = 1001000;
        } else {
            GuideConfigVo completeStepConfigVo = ConfigManager.Ins.Get<GuideConfigVo>(completeStep);
            if (completeStepConfigVo != null) {
                // Client-checked step types resume at the saved step itself so its condition is
                // checked again. Otherwise restartStep wins when non-zero, else nextid. Example:
                // saved step X with restartStep 0 and nextid Y resumes at Y.
                if (NeedCheckComplete(completeStepConfigVo.id)) {
                    CurGuideStep = completeStepConfigVo.id;
                } else if (completeStepConfigVo.restartStep != 0) {
                    CurGuideStep = completeStepConfigVo.restartStep;
                } else {
                    CurGuideStep = completeStepConfigVo.nextid;
                }
            } else {
                // No row for the saved step: only an error is logged, and CurGuideStep keeps its
                // previous value.
                LogUtil.LogError_sys("初始化新手引导错误 completeStep : " + completeStep);
            }
        }
    }

    /// <summary>
    /// Clears the session state so that Init and Start can run again. isShowFakeSupply and the
    /// completion delegate are left as they are.
    /// </summary>
    public void Reset() {
        curGuideStep = 0;
        curGuideConfigVo = null;
        isGuideStart = false;
        isOpenMediator = false;
        isGuideComplete = false;
    }

    /// <summary>
    /// Does nothing after completion. Passing true makes the first ProcessStep use initFocusPoint
    /// and skip the step-id special cases.
    /// </summary>
    public void Start() {
        if (isGuideComplete) return;
        isGuideStart = true;
        ProcessStep(true);
    }

    // 流程
    private void ProcessStep(bool isFirstStep=false) {
        // Central step handler. When the current step is already satisfied, NextStep calls back in
        // here, so satisfied steps chain through nextid in one call until one needs the player.
        // With a null row nothing is shown.
        LogUtil.Log_sl("<color=green>ProcessStep : " + CurGuideStep + "</color>");
        // Reaching the end marker sends a type-0 opt to the server before the local completion
        // work.
        if (CurGuideStep == 9999999) {
            SendGuildOpt(0, 0, 0);
            GuideComplete();
        } else {
            // CheckStepComplete can also refresh task text or make enemies speak, even when it
            // returns false.
            if (CheckStepComplete()) {
                NextStep();
            } else {
                // Screens listed in restartMediator are opened in order before any guide UI, so
                // the highlighted controls exist when the overlay is drawn.
                if (!isOpenMediator) {
                    OpenMediator();
                    isOpenMediator = true;
                }
                if (CurGuideConfigVo != null) {
                    // The first step focuses initFocusPoint and calls SetMapFocus without the
                    // extra true argument. Later steps use focusPoint with true, except step
                    // 1013310, which focuses by camp instead.
                    if (isFirstStep) {
                        if (CurGuideConfigVo.initFocusPoint != Point.Zero) {
                            Singleton<MapManager>.Ins.SetMapFocus(Singleton<MapManager>.Ins.ChangePointTo2D(CurGuideConfigVo.initFocusPoint));
                        }
                    } else if(CurGuideConfigVo.id == 1013310) {
                        //收取倒计时奖励到主基地
                        PointOnAtkRewardByCamp();
                    } else {
                        if (CurGuideConfigVo.focusPoint != Point.Zero) {
                            Singleton<MapManager>.Ins.SetMapFocus(Singleton<MapManager>.Ins.ChangePointTo2D(CurGuideConfigVo.focusPoint), true);
                        }
                    }
                    // DoSthSpecial may have jumped to another step and processed it already.
                    // Returning stops this outer call from drawing UI over the new step.
                    if (DoSthSpecial()) return;
                    // Shows the configured task text. KillTask and Dispatch_Task steps replace the
                    // progress with live counts inside CheckStepComplete.
                    MediatorManager.Ins.GetBaseMediator<GuideMediator>().TaskGuide(CurGuideConfigVo.taskName, CurGuideConfigVo.taskProgress);
                    // ProcessSpecialStep sends the server opts for the step type and returns false
                    // when it draws its own UI or delays it, which skips the view switch below.
                    var needAddView = ProcessSpecialStep(isFirstStep);
                    if (needAddView) {
                        switch (CurGuideConfigVo.eGuideViewType) {
                            case EGuideViewType.wait:
                                MediatorManager.Ins.GetBaseMediator<GuideMediator>().Wait(CurGuideConfigVo.noMask == 0);
                                break;
                            case EGuideViewType.operationGuide:
                                // For step 1013360 only the mask shows at first, and the arrow
                                // guide is drawn when a timer of 2 fires. The lambda reads
                                // CurGuideConfigVo when it runs, so it uses whatever row is
                                // current then.
                                if (curGuideStep == 1013360)
                                {
                                    MediatorManager.Ins.GetBaseMediator<GuideMediator>().OnlyShowMask();

                                    TimerMgr.Ins.AddTimer((args)=>
                                    {
                                        MediatorManager.Ins.GetBaseMediator<GuideMediator>().OperationGuide(CurGuideConfigVo.position,
                                            CurGuideConfigVo.size, CurGuideConfigVo.eGuideArrowDirection, CurGuideConfigVo.text,
                                            CurGuideConfigVo.noMask == 0);
                                    }, 2);
                                }
                                else
                                {
                                    MediatorManager.Ins.GetBaseMediator<GuideMediator>().OperationGuide(CurGuideConfigVo.position, CurGuideConfigVo.size, CurGuideConfigVo.eGuideArrowDirection, CurGuideConfigVo.text, CurGuideConfigVo.noMask == 0);
                                }

                                break;
                            case EGuideViewType.dialogGuide:
                                MediatorManager.Ins.GetBaseMediator<GuideMediator>().DialogGuide(CurGuideConfigVo.speakRoleName, CurGuideConfigVo.icon, CurGuideConfigVo.speakContent);
                                break;
                            case EGuideViewType.introduceGuide:
                                MediatorManager.Ins.GetBaseMediator<GuideMediator>().IntroduceGuide(CurGuideConfigVo.text, CurGuideConfigVo.icon);
                                break;
                        }
                    }
                    // Runs for every step that reaches the end of this branch. Steps that return
                    // early through DoSthSpecial skip it.
                    MediatorManager.Ins.GetBaseMediator<BattleMediator>().GuideStepProcess();
                } 
            }
        }
    }

    //类型过程可以选择这里跳过修改curGuideStep达到
    private bool DoSthSpecial()
    {
        // Step 1006000 only opens the general supply view and still returns false, so the normal
        // guide UI for the step follows.
        if (CurGuideStep == 1006000)
        {
            MediatorManager.Ins.GetBaseMediator<MainMediator>().generalSupplyView.ShowGeneralSupply();
        }
        else if (CurGuideStep == 1011010)
        {
            // If the role has already unlocked main task 501001 or later, the instance screen
            // opens, entry 7 is clicked, and the guide jumps to 1011090, skipping the steps in
            // between.
            var atkCityLastUnlockTaskId = RoleData.Ins.GetCurRole().lastUnlockMainTaskId;
            if (atkCityLastUnlockTaskId >= 501001)
            {
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().dicInsTypeItem[7].BtnClick(null);
                // Setting the step and calling ProcessStep again draws the new step. The true
                // return tells the caller to stop.
                CurGuideStep = 1011090;
                ProcessStep();
                return true;
            }
        }

        // Inside the guide instance the wall-hit rank shows for exactly two steps and is hidden
        // for every other step. Outside that instance it is left unchanged.
        if (BattleMgr.Ins.curInstanceType == EInstanceType.instanceGuide)
        {
            if (CurGuideStep == 1013180 || CurGuideStep == 1013190)
            {
                //展示排名
                MediatorManager.Ins.GetBaseMediator<BattleMediator>().hitCityWallRank.EnableRank(true);
            }
            else
            {
                MediatorManager.Ins.GetBaseMediator<BattleMediator>().hitCityWallRank.EnableRank(false);
            }
        }
        return false;
    }
    // 需要特殊处理的类型
    private bool ProcessSpecialStep(bool isFirstStep=false) {
        // Starts true. Only the branches that draw their own view or delay it set it to false.
        bool addView = true;
        switch (CurGuideConfigVo.eGuideStepType) {
            case EGuideStepType.Battle_AutoCreate: {
                // The type codes sent here match the ones NeedSendStep accepts for the same step
                // type. Type 1 goes with Battle_AutoCreate, and the parsed details value goes into
                // the sceneId field.
                SendGuildOpt(1, GameUtil.IntParse(CurGuideConfigVo.GetSpDetails1()), 0);
                break;
            }
            case EGuideStepType.Battle_Refresh: {
                // The type-0 opt is sent only in the focus callback, so the server spawns monsters
                // after the camera reaches monsterRefreshPoint.
                Singleton<MapManager>.Ins.SetMapFocus(Singleton<MapManager>.Ins.ChangePointTo2D(CurGuideConfigVo.monsterRefreshPoint), true, () => {
                        //发送怪物创建
                        SendGuildOpt(0, 0, 0);
                    });
                } break;
            //recruit general refreshed
            case EGuideStepType.Refresh_ReliefTroops:
                // Types 7, 8 and 9 each match exactly one case in NeedSendStep.
                SendGuildOpt(7, 0, 0);
                break;
            //defend attack
            case EGuideStepType.Defend_Troops:
                SendGuildOpt(8, 0, 0);
                break;
            //friendly troops arrived
            case EGuideStepType.Frineds_Troops:
                SendGuildOpt(9, 0, 0);
                break;
            //重置引导状态数据
            case EGuideStepType.Battle_CheckEnemyCount:
            case EGuideStepType.Battle_CheckFriendCount:
            case EGuideStepType.Battle_KillTask://防止重复发
            case EGuideStepType.Battle_CheckWallHp://防止重复发
            case EGuideStepType.NormalSave:
                // These types all send type 0, which NeedSendStep accepts as finishing them.
                SendGuildOpt(0, 0, 0);
                break;
            //暂停时
            case EGuideStepType.CancelPause:
                SendGuildOpt(0, 0, 0);
                string details1 = CurGuideConfigVo.details1;
                if (!string.IsNullOrEmpty(details1))
                {
                    //满足等级奖励就跳过该步骤，应对充钱氪过guide
                    RoleMessageVo role = RoleData.Ins.GetCurRole();
                    // Example: details1 "10" and role level 12 jumps to the row's skip id and
                    // processes it at once. An empty details1 turns the level check off.
                    if (role != null && role.level >= GameUtil.IntParse(details1))
                    {
                        CurGuideStep = curGuideConfigVo.skip;
                        ProcessStep();
                    }
                }
                break;
            //准备填装
            case EGuideStepType.Battle_PrepareCharge:
                //先用对话展示 战斗中不满足对话框出现时机，延迟显示
                TimerMgr.Ins.AddTimer((arg)=> {
                    MediatorManager.Ins.GetBaseMediator<GuideMediator>().DialogGuide(CurGuideConfigVo.speakRoleName, CurGuideConfigVo.icon, CurGuideConfigVo.speakContent);
                }, 1);
                // The dialog from the timer above is drawn a delay of 1 later, so the immediate
                // view is turned off.
                addView = false;
                break;
            //领取通关奖励
            case EGuideStepType.Battle_Award: {
                List<ShowItemMessageVo> voList = new List<ShowItemMessageVo>();
                // Expected format is "id|num;id|num". For example "1001|5;2002|3" makes two items,
                // (1001,5) and (2002,3). Entries that do not split into exactly two parts are
                // dropped.
                string[] vos = CurGuideConfigVo.reward.Split(';');
                foreach (string str in vos) {
                    string[] result = str.Split('|');
                    if (result.Length == 2) {
                        var id = GameUtil.IntParse(result[0]);
                        var num = GameUtil.IntParse(result[1]);
                        ShowItemMessageVo showMessageVo = new ShowItemMessageVo();
                        showMessageVo.itemId = id;
                        showMessageVo.itemNum = num;
                        voList.Add(showMessageVo);
                    }
                }
                //打开奖励界面
                InstanceData.Ins.UpdateBattleResult(true, voList, ESceneType.instance);
            }
                break;
            //检查建造升级收集成功
            case EGuideStepType.Building_Build:
            case EGuideStepType.Building_Upgrade:
            case EGuideStepType.Building_SpeedUp:
            case EGuideStepType.Building_Collect:
            case EGuideStepType.Building_Check_Mediator_Open:
                // The wait overlay blocks input while the camera moves to building details4. The
                // arrow guide is drawn only in the focus callback, so the view switch is turned
                // off.
                MediatorManager.Ins.GetBaseMediator<GuideMediator>().Wait(true);
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(GameUtil.IntParse(CurGuideConfigVo.details4), () => {
                    MediatorManager.Ins.GetBaseMediator<GuideMediator>().OperationGuide(CurGuideConfigVo.position, CurGuideConfigVo.size, CurGuideConfigVo.eGuideArrowDirection, CurGuideConfigVo.text, CurGuideConfigVo.noMask == 0);
                }, true);
                addView = false;
                break;
            // Task_Award sends type 6 after a delay of 1, while General_Award sends it at once.
            // Both are accepted by NeedSendStep's type-6 case.
            case EGuideStepType.Task_Award:
                //开启任务成功
                TimerMgr.Ins.AddTimer((arg)=> {
                    SendGuildOpt(6, 0, 0);
                }, 1);
                break;
            case EGuideStepType.General_Award:
                SendGuildOpt(6, 0, 0);
                break;
            case EGuideStepType.Direct_Mediator_Open: {
                // The screen is found by its configured name string. An empty or unknown name only
                // logs an error.
                if (CurGuideConfigVo.mediatorName == string.Empty) {
                    LogUtil.LogError_sys("界面名称未配置：" + CurGuideConfigVo.id);
                } else {
                    var openMediator = MediatorManager.Ins.GetBaseMediator(CurGuideConfigVo.mediatorName);
                    if (openMediator == null) {
                        LogUtil.LogError_sys("界面名称配置错误：" + CurGuideConfigVo.id);
                    } else {
                        openMediator.Open();
                    }
                }
            }
                break;
            case EGuideStepType.Cloud_Appear:
                // The second argument is false only for the first step after Start. The callback
                // leaves the current battle scene, and steps before 1005030 also reset the
                // building map scale and focus.
                MediatorManager.Ins.GetBaseMediator<CloudMediator>().CloudAppear(() => {
                    BattleMgr.Ins.ExitBattle(BattleMgr.Ins.curSceneId);
                    if (CurGuideStep < 1005030) {
                        MediatorManager.Ins.GetBaseMediator<BuildingMediator>().SetMapScale(0.35f);
                        MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(GameUtil.IntParse(CurGuideConfigVo.details4), null, false);
                    }
                }, !isFirstStep);
                break;
            case EGuideStepType.Cloud_Disappear:
                // Steps before 1005030 tween the map scale here. CheckStepComplete then waits for
                // the scale to reach 0.75 before this step counts as done.
                MediatorManager.Ins.GetBaseMediator<CloudMediator>().CloudDisappear(() => {
                    MediatorManager.Ins.GetBaseMediator<CloudMediator>().Close(null);
                    if (CurGuideStep < 1005030) {
                        MediatorManager.Ins.GetBaseMediator<BuildingMediator>().TweenScale(GameUtil.IntParse(CurGuideConfigVo.details4));
                    }
                }, !isFirstStep);
                break;
            case EGuideStepType.Fog_Disappear:
                    // details1 is read as a float for the fade. CheckStepComplete finishes the
                    // step once the fog object is inactive.
                    MediatorManager.Ins.GetBaseMediator<GuideInstanceMediator>().FogDisappear(GameUtil.FloatParse(CurGuideConfigVo.details1), CurGuideConfigVo.position);
                break;
            case EGuideStepType.CityWar_Guide:
                // Shows the dialog with an extra button and turns off the view switch, which would
                // otherwise draw the dialog again.
                MediatorManager.Ins.GetBaseMediator<GuideMediator>().DialogGuide(CurGuideConfigVo.speakRoleName,CurGuideConfigVo.icon, CurGuideConfigVo.speakContent);
                MediatorManager.Ins.GetBaseMediator<GuideMediator>().ShowButtonOnDialog();
                addView = false;
                break;
            default:
                // Step-specific extras for types with no case above. 1008220 is also the first
                // step GetGuideGeneralTeam tries.
                switch (curGuideStep) {
                    case 1008220:
                        //攻城设置出战小队
                        MediatorManager.Ins.GetBaseMediator<BattleMediator>().UpdateBattleTeam();
                        break;
                }
                break;
        }
        return addView;
    }

    /// <summary>
    /// 重连时按顺序强制打开界面
    /// </summary>
    private void OpenMediator() {
        // Reopens restartMediator screens in the listed order. For example
        // "BuildingMediator;GeneralInfoMediator" opens the building view and then the general info
        // for general details2.
        if (CurGuideConfigVo != null && CurGuideConfigVo.restartMediator != string.Empty) {
            // Empty entries, such as one after a trailing ';', are skipped below.
            string[] vos = CurGuideConfigVo.restartMediator.Split(';');
            foreach (var mediatorName in vos) {
                if (mediatorName == string.Empty) continue;
                switch (mediatorName) {
                    // The building and world views use dedicated openers instead of a name lookup.
                    case "BuildingMediator":
                        MediatorManager.Ins.OpenBuilding();
                        break;
                    case "WorldMapMediator":
                        MediatorManager.Ins.OpenWorld();
                        break;
                    case "RecruitSuccessMediator":
                        // The general from details2 is queued before Open so the screen has
                        // something to show. Without details2 the screen is not opened.
                        if (CurGuideConfigVo.details2 != string.Empty) {
                            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(GameUtil.IntParse(CurGuideConfigVo.details2));
                            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
                        } else {
                            LogUtil.LogError_sys("打开 RecruitSuccessMediator 未配置武将 type（details2）：" + CurGuideConfigVo.id);
                        }
                        break;
                    case "GeneralInfoMediator":
                        // Here Open comes first and ShowGeneral second, the reverse of the recruit
                        // case above.
                        if (CurGuideConfigVo.details2 != string.Empty) {
                            MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().Open();
                            MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().ShowGeneral(GameUtil.IntParse(CurGuideConfigVo.details2), EGeneralInfoTab.none);
                        } else {
                            LogUtil.LogError_sys("打开 GeneralInfoMediator 未配置武将 type（details2）：" + CurGuideConfigVo.id);
                        }
                        break;
                    default:
                        var openMediator = MediatorManager.Ins.GetBaseMediator(mediatorName);
                        if (openMediator != null) {
                            openMediator.Open();
                        } else {
                            LogUtil.LogError_sys("重新登录打开界面名称配置错误：" + CurGuideConfigVo.id);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 需要判断自动跳过的类型
    /// </summary>
    private bool NeedCheckComplete(int step) {
        // Step types whose completion the client checks itself. Init resumes at such a step
        // instead of skipping it, and ReceiveStep does not advance from it. An unknown step id
        // returns false.
        GuideConfigVo vo = ConfigManager.Ins.Get<GuideConfigVo>(step);
        if(vo != null) {
            switch(vo.eGuideStepType) {
                case EGuideStepType.Battle_CheckEnemyCount:
                case EGuideStepType.Battle_CheckFriendCount:
                case EGuideStepType.Battle_Bag_Open:
                case EGuideStepType.Battle_Bag_Close:
                case EGuideStepType.Battle_KillTask:
                case EGuideStepType.Battle_CheckWallHp:
                case EGuideStepType.Building_SpeedUp:
                case EGuideStepType.Building_Check_Mediator_Open:
                case EGuideStepType.Check_Arena_Success:
                case EGuideStepType.Cloud_Appear:
                case EGuideStepType.Cloud_Disappear:
                case EGuideStepType.Check_Three_Success:
                case EGuideStepType.Check_TroopsCount:
                case EGuideStepType.Check_Upgrade:
                case EGuideStepType.Dispatch_Task:
                case EGuideStepType.Click_KS:
                case EGuideStepType.Check_MeritComplete:
                case EGuideStepType.Check_CityHP:
                case EGuideStepType.NormalSave:
                case EGuideStepType.Check_Mediator_Open:
                case EGuideStepType.Check_Mediator_Close:
                case EGuideStepType.Select_Checkbox:
                case EGuideStepType.GeneralInfo_Change:
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 前端跳过新手步骤的判断处理
    /// </summary>
    public bool CheckStepComplete() {
        // Returns true only when the step's condition already holds. Missing or wrong config is
        // logged and returns false, so the guide waits on that step.
        if (CurGuideConfigVo != null) {
            switch (CurGuideConfigVo.eGuideStepType) {
                //检查建筑等级
                case EGuideStepType.Building_SpeedUp:
                    // Example: details2 "5" and details3 "3" pass once building 5 is at level 3 or
                    // more.
                    if (CurGuideConfigVo.details2 != string.Empty) {
                        BuildingVo bvo = BuildingData.Ins.GetBuilding(GameUtil.IntParse(CurGuideConfigVo.details2));
                        if (bvo.level >= GameUtil.IntParse(CurGuideConfigVo.details3)) {
                            return true;
                        }
                    } else {
                        LogUtil.LogError_sys("建筑等级未配置：" + CurGuideConfigVo.id);
                    }
                    break;
                case EGuideStepType.Building_Check_Mediator_Open:
                case EGuideStepType.Check_Mediator_Open:
                    if (CurGuideConfigVo.mediatorName == string.Empty) {
                        LogUtil.LogError_sys("界面名称未配置：" + CurGuideConfigVo.id);
                    } else {
                        var open = MediatorManager.Ins.GetBaseMediator(CurGuideConfigVo.mediatorName);
                        if (open == null) {
                            LogUtil.LogError_sys("界面名称配置错误：" + CurGuideConfigVo.id);
                        } else {
                            // For this screen the check reads IsPanelOpen instead of the view's
                            // IsOpen flag.
                            if (CurGuideConfigVo.mediatorName == "MilitaryExploitsMediator") {
                                //红底图KS
                                if (MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().IsPanelOpen()) {
                                    return true;
                                }
                            } else {
                                if (open.IsOpen) {
                                    return true;
                                }
                            }
                        }
                    }
                    break;
                case EGuideStepType.Check_Mediator_Close:
                    if (CurGuideConfigVo.mediatorName == string.Empty) {
                        LogUtil.LogError_sys("界面名称未配置：" + CurGuideConfigVo.id);
                    } else {
                        var open = MediatorManager.Ins.GetBaseMediator(CurGuideConfigVo.mediatorName);
                        if (open == null) {
                            LogUtil.LogError_sys("界面名称配置错误：" + CurGuideConfigVo.id);
                        } else {
                            if (CurGuideConfigVo.mediatorName == "MilitaryExploitsMediator") {
                                //红底图KS
                                if (!MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().IsPanelOpen()) {
                                    return true;
                                }
                            } else {
                                if (!open.IsOpen) {
                                    return true;
                                }
                            }
                        }
                    }
                    break;
                case EGuideStepType.Select_Checkbox:
                    if (CurGuideConfigVo.mediatorName == string.Empty) {
                        LogUtil.LogError_sys("界面名称未配置：" + CurGuideConfigVo.id);
                    } else if (CurGuideConfigVo.componentName == string.Empty) {
                        LogUtil.LogError_sys("控件名称未配置：" + CurGuideConfigVo.id);
                    } else {
                        var open = MediatorManager.Ins.GetBaseMediator(CurGuideConfigVo.mediatorName);
                        if (open == null) {
                            LogUtil.LogError_sys("界面名称配置错误：" + CurGuideConfigVo.id);
                        } else {
                            // A component that is missing or is not a CCheckbox gives null and
                            // logs an error.
                            CCheckbox checkbox = open.GetCom(CurGuideConfigVo.componentName) as CCheckbox;
                            if (checkbox == null) {
                                LogUtil.LogError_sys("控件名称配置错误：" + CurGuideConfigVo.id);
                            } else {
                                if (checkbox.IsChecked) {
                                    return true;
                                }
                            }
                        }
                    }
                    break;
                //检查战场上的敌人 两种计量方式 根据配置的{details2}个数 或用{taskProgress}击杀数
                case EGuideStepType.Battle_CheckEnemyCount: {
                        if (CurGuideConfigVo.details2 != string.Empty) {
                            // Battle checks need a non-zero scene id and a fully loaded scene.
                            // Before that they return false instead of reading an empty
                            // battlefield.
                            if (BattleMgr.Ins.curSceneId != 0 && BattleMgr.Ins.isLoadBattleSceneComplete) {
                                // Example: details2 "2" fails with 3 enemies left and passes with
                                // 2 or fewer.
                                if (Battlefield.Ins.GetEnemyCreatureList().Count <= GameUtil.IntParse(CurGuideConfigVo.details2)) {//到达剩余敌人数
                                    return true;
                                }
                            }
                        } else {
                            LogUtil.LogError_sys("剩余敌人个数未配置（details2）：" + CurGuideConfigVo.id);
                        }
                    }
                    break;
                case EGuideStepType.Battle_CheckFriendCount: {
                        if (CurGuideConfigVo.details3 != string.Empty) {
                            if (BattleMgr.Ins.curSceneId != 0 && BattleMgr.Ins.isLoadBattleSceneComplete) {
                                if (Battlefield.Ins.GetFriendCreatureList().Count <= GameUtil.IntParse(CurGuideConfigVo.details3)) {
                                    return true;
                                }
                            }
                        } else {
                            LogUtil.LogError_sys("剩余友方个数未配置（details3）：" + CurGuideConfigVo.id);
                        }
                    }
                    break;
                case EGuideStepType.Battle_KillTask: {
                        if (BattleMgr.Ins.curSceneId != 0 && BattleMgr.Ins.isLoadBattleSceneComplete) {
                            // The step is done when no enemies remain. Otherwise the progress
                            // shown is taskProgress minus the remaining enemies; for example
                            // taskProgress "10" with 4 left shows "6/10".
                            if(Battlefield.Ins.GetEnemyCreatureList().Count <= 0) {
                                return true;
                            }
                            //进入战斗内提示的击杀任务进度
                            int totalProgress = GameUtil.IntParse(CurGuideConfigVo.taskProgress);
                            int killedProgress = totalProgress - Battlefield.Ins.GetEnemyCreatureList().Count;
                            //给进度带颜色
                            string battleKillTargetColor = Const.GetColorString(killedProgress + "/" + totalProgress, "fdc500");
                            MediatorManager.Ins.GetBaseMediator<GuideMediator>().TaskGuide(CurGuideConfigVo.taskName, battleKillTargetColor);
                        }
                    }
                    break;
                case EGuideStepType.Dispatch_Task: {
                        if (BattleMgr.Ins.curSceneId != 0 && BattleMgr.Ins.isLoadBattleSceneComplete) {
                            // Counts the current role's leaders on the field. Example: a target of
                            // 3 with 1 dispatched shows "1/3" and returns false.
                            int targetDispatchNum = GameUtil.IntParse(CurGuideConfigVo.taskProgress);
                            int nowDispatchNum = 0;
                            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                            if (roleMessageVo != null) {
                                nowDispatchNum = Battlefield.Ins.GetPlayerLeaderListByRoleId(roleMessageVo.roleid).Count;
                            }
                            if (nowDispatchNum >= targetDispatchNum) {
                                return true;
                            } else {
                                //进入战斗内提示的出征任务进度
                                string battleKillTargetColor = Const.GetColorString(nowDispatchNum + "/" + targetDispatchNum, "fdc500");
                                MediatorManager.Ins.GetBaseMediator<GuideMediator>().TaskGuide(CurGuideConfigVo.taskName, battleKillTargetColor);
                            }
                        }
                    }
                    break;
                case EGuideStepType.Battle_Bag_Open:
                    // Open and close read the same expanded flag with opposite results.
                    if (MediatorManager.Ins.GetBaseMediator<BattleMediator>().battleItemView.GetGridItemExtendShow()) {
                        return true;
                    }
                    break;
                case EGuideStepType.Battle_Bag_Close:
                    if (!MediatorManager.Ins.GetBaseMediator<BattleMediator>().battleItemView.GetGridItemExtendShow()) {
                        return true;
                    }
                    break;
                case EGuideStepType.Battle_PrepareCharge:
                    // Every enemy shows language text 781 for 1.0. This case never returns true
                    // here, so the step is not completed by this check.
                    foreach (var user in Battlefield.Ins.GetEnemyCreatureList()) {
                        user.creatureInfo.ShowSpeak(Language.GetTextByLanguageId(781), 1.0f);
                    }
                    break;
                case EGuideStepType.Battle_CheckWallHp: {
                        if (BattleMgr.Ins.curSceneId != 0 && BattleMgr.Ins.isLoadBattleSceneComplete) {
                            // A missing wall or an unloaded battle returns false.
                            CityWall wall = Battlefield.Ins.GetCityWall();
                            if (wall != null) {
                                float hp = wall.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);
                                if (hp <= 0) {
                                    return true;
                                }
                            }
                        }
                    }
                    break;
                case EGuideStepType.GeneralInfo_Change: {
                        if (CurGuideConfigVo.details2 != string.Empty) {
                            GeneralInfoMediator infoMediator = MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>();
                            // The general info view must be open and showing the general type in
                            // details2.
                            if (infoMediator.IsOpen && infoMediator.GetCurGeneralType() == GameUtil.IntParse(CurGuideConfigVo.details2)) {
                                return true;
                            }
                        } else {
                            LogUtil.LogError_sys("武将 Type 未配置（details2）：" + CurGuideConfigVo.id);
                        }
                    }
                    break;
                case EGuideStepType.Check_Arena_Success: {
                        // Counts only outside battle (scene id 0), once the main task unlock
                        // reaches details1.
                        if (BattleMgr.Ins.curSceneId == 0 && RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().lastUnlockMainTaskId >= GameUtil.IntParse(CurGuideConfigVo.details1)) {
                            return true;
                        }
                    }
                    break;
                case EGuideStepType.Check_Three_Success: {
                        // Same rule as the arena check, but it reads the unlock value kept by
                        // ThreeKindomsWarData.
                        if (BattleMgr.Ins.curSceneId == 0 && ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo.lastUnlockMainTaskId1 >= GameUtil.IntParse(CurGuideConfigVo.details1)) {
                            return true;
                        }
                    }
                    break;
                case EGuideStepType.Cloud_Appear:
                    // The cloud must be open and its tween finished, so a cloud still moving does
                    // not count.
                    if (MediatorManager.Ins.GetBaseMediator<CloudMediator>().IsOpen && MediatorManager.Ins.GetBaseMediator<CloudMediator>().IsTweenComplete()) {
                        return true;
                    }
                    break;
                case EGuideStepType.Cloud_Disappear:
                    if (!MediatorManager.Ins.GetBaseMediator<CloudMediator>().IsOpen && MediatorManager.Ins.GetBaseMediator<CloudMediator>().IsTweenComplete()) {
                        float scale = MediatorManager.Ins.GetBaseMediator<BuildingMediator>().GetMapScale();
                        // The scale is a float, so it is compared to 0.75 within 0.001 instead of
                        // with ==.
                        if (Math.Abs(scale - 0.75f) < 0.001f) {
                            return true;
                        }
                    }
                    break;
                case EGuideStepType.Fog_Disappear:
                    if (MediatorManager.Ins.GetBaseMediator<GuideInstanceMediator>().go_fog.GetActive() == false) {
                        return true;
                    }
                    break;
                case EGuideStepType.Check_MeritComplete:
                    return BattleData.Ins.IsMeritComplete();
                case EGuideStepType.Check_TroopsCount: {
                        if (BattleMgr.Ins.curSceneId != 0 && BattleMgr.Ins.isLoadBattleSceneComplete) {
                            int targetDispatchNum = GameUtil.IntParse(CurGuideConfigVo.details1);
                            int nowDispatchNum = 0;
                            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                            if (roleMessageVo != null) {
                                nowDispatchNum = Battlefield.Ins.GetPlayerLeaderListByRoleId(roleMessageVo.roleid).Count;
                            }
                            // The opposite of Dispatch_Task: passes when the role's leaders are at
                            // or below details1. With details1 "0" it passes once none remain.
                            if (nowDispatchNum <= targetDispatchNum) {
                                return true;
                            }
                        }
                    }
                    break;
                case EGuideStepType.Check_Upgrade: {
                        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                        if (roleMessageVo != null) {
                            // Returns the level comparison directly. With no role the case breaks
                            // and returns false.
                            return roleMessageVo.level >= GameUtil.IntParse(CurGuideConfigVo.details1);
                        }
                    }
                    break;
                case EGuideStepType.Check_CityHP: {
                        // Unlike the other battle cases, this reads defCityWall without the
                        // scene-loaded check.
                        int hp = BattleMgr.Ins.defCityWall.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);
                        return hp <= GameUtil.IntParse(CurGuideConfigVo.details1);
                }
                case EGuideStepType.Click_KS: {
                    return MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().IsKSComplete();
                }
                case EGuideStepType.Tavern_Invest: {
                    // Done when no general is being recruited. The type is not in
                    // NeedCheckComplete, so a server report of this step advances past it.
                    return Singleton<RecruitManager>.Ins.GetRecruitingGeneralTypeList().Count == 0;
                }

            }
        }
        return false;
    }

    /// <summary>
    /// Follows nextid and processes the new step. Does nothing after completion or when the current
    /// row is null. Skip uses the same path.
    /// </summary>
    public void NextStep() {
        if (isGuideComplete) return;
        if (CurGuideConfigVo != null) {
            CurGuideStep = CurGuideConfigVo.nextid;
            ProcessStep();
        }
    }

    /// <summary>
    /// Asked with an outgoing message. Returns true when that message finishes the current step,
    /// and only for rows with finish == 1 while the guide is started and not complete.
    /// </summary>
    public bool NeedSendStep(BaseSendVo vo) {
        if (isGuideComplete) return false;
        if (!isGuideStart) return false;
        //新手进行中
        if (CurGuideConfigVo != null) {
            if (CurGuideConfigVo.finish == 1) {
                switch (CurGuideConfigVo.eGuideStepType) {
                    // Opt-based cases match the type code sent in ProcessSpecialStep: 0 for check
                    // and save steps, 1 for create, 3 to 9 for the other actions.
                    case EGuideStepType.Battle_AutoCreate:
                    case EGuideStepType.Battle_ClickCreate: {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 1) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Battle_Refresh:
                    case EGuideStepType.Battle_CheckEnemyCount:
                    case EGuideStepType.Battle_CheckFriendCount:
                    case EGuideStepType.Battle_KillTask:
                    case EGuideStepType.Battle_CheckWallHp:
                    case EGuideStepType.Check_Arena_Success:
                    case EGuideStepType.Check_Three_Success:
                    case EGuideStepType.CancelPause:
                    case EGuideStepType.NormalSave: 
                        {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 0) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Battle_Dispatch:
                        {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 3) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Refresh_ReliefTroops:
                        {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 7) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Defend_Troops:
                        {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 8) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Frineds_Troops:
                        {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 9) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Battle_UseTactics: {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 4) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Battle_DrinkWine: {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 5) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Battle_Supply: {
                            // From here most cases match on the message class alone through as, so
                            // any instance of that class or a subclass counts.
                            GeneralGoldSupplementSendVo send = vo as GeneralGoldSupplementSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Battle_Award:
                    case EGuideStepType.Task_Award:
                    case EGuideStepType.General_Award:
                    case EGuideStepType.Check_CityWar_Success: {
                            GuideOptSendVo send = vo as GuideOptSendVo;
                            if (send != null) {
                                if (send.type == 6) {
                                    return true;
                                }
                            }
                        }
                        break;
                    case EGuideStepType.Building_Build: {
                            BuildingConstructionSendVo send = vo as BuildingConstructionSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Building_Upgrade: {
                            BuildingUpgradeSendVo send = vo as BuildingUpgradeSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Building_SpeedUp: {
                            BuildingConstructSpeedUpSendVo send = vo as BuildingConstructSpeedUpSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Building_Collect: {
                            HarvestProductsSendVo send = vo as HarvestProductsSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Tavern_Recruit: {
                            GeneralRecruitSendVo send = vo as GeneralRecruitSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Tavern_Invest: {
                        GeneralCoinRecruitSendVo send = vo as GeneralCoinRecruitSendVo;
                        if (send != null) {
                            return true;
                        }
                        break;
                    }
                    case EGuideStepType.GeneralTeam_Change: {
                            GeneralTeamChangeSendVo send = vo as GeneralTeamChangeSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.GeneralInfo_Upgrade: {
                            GeneralUpgradeSendVo send = vo as GeneralUpgradeSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Camp_Select: {
                            PlayerCampSendVo send = vo as PlayerCampSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Check_Arena_Enter:
                    case EGuideStepType.Check_Three_Enter: {
                            PlayerEnterSceneReqSendVo send = vo as PlayerEnterSceneReqSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Receive_Arena_Award: {
                            ReceiveDupMainTaskRewardReqSendVo send = vo as ReceiveDupMainTaskRewardReqSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Check_ClickWallRank: {
                            ReciveAtkCityRankAwardSendVo send = vo as ReciveAtkCityRankAwardSendVo;
                            if (send != null) {
                                return true;
                            }
                        }
                        break;
                    case EGuideStepType.Check_Mediator_Close: {
                            var sendType = vo.GetType();
                            // GetType is compared exactly, so subclasses of these two message
                            // classes do not match here.
                            if (sendType == typeof(ReceiveAtkCityAwardReqSendVo) || sendType == typeof(MeritRewardSendVo)) {
                                return true;
                            }
                        }
                        break;
                    default: {
                            // Any other type counts only at the end marker, with the type-0 opt
                            // that ProcessStep sends there.
                            if (CurGuideStep == 9999999) {
                                GuideOptSendVo send = vo as GuideOptSendVo;
                                if (send != null) {
                                    if (send.type == 0) {
                                        return true;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 收到服务器通知已走过的新手过程
    /// </summary>
    public void ReceiveStep(int step) {
        // Handles the server's report of a step it recorded. It advances only when the report
        // matches the current step.
        LogUtil.Log_sl("<color=green>ReceiveStep : " + step + "</color>");
        // A step of 0 is ignored.
        if (step == 0) return;
        if (CurGuideStep == step) {
            //新手进行中
            if (CurGuideConfigVo != null) {
                // For client-checked types the server report does not advance. NormalSave shows
                // its dialog and the other types show the wait overlay.
                if (NeedCheckComplete(step)) {
                    var vo = ConfigManager.Ins.Get<GuideConfigVo>(step);
                    if (vo != null) {
                        switch (vo.eGuideStepType) {
                            case EGuideStepType.NormalSave:
                                MediatorManager.Ins.GetBaseMediator<GuideMediator>().DialogGuide(CurGuideConfigVo.speakRoleName, CurGuideConfigVo.icon, CurGuideConfigVo.speakContent);
                                break;
                        default:
                                MediatorManager.Ins.GetBaseMediator<GuideMediator>().Wait(CurGuideConfigVo.noMask == 0);
                                break;
                        }
                    }
                } else {
                    // Any other type moves on along nextid at once.
                    NextStep();
                }
            }
        } else {
            // A mismatch is only logged, and the current step is kept.
            LogUtil.Log_sl("<color=yellow>服务器通知的已完成步骤和当前步骤不一致 ReceiveStep Error : CurGuideStep = " + CurGuideStep + " ,ReceiveStep = " + step + "</color>");
        }
    }

    public bool IsGuideBattleComplete() {
        // Example: step 1008300 outside the guide instance returns true. Inside the guide instance
        // the step alone does not count.
        if (isGuideComplete || (CurGuideStep > 1008270 && BattleMgr.Ins.curInstanceType != EInstanceType.instanceGuide)) {
            //已经离开战斗，出于加速引导流程的目的
            return true;
        } else {
            return false;
        }
    }

    public bool IsGuideComplete() {
        return isGuideComplete;
    }

    public bool IsGuideStart() {
        return isGuideStart;
    }

    /// <summary>
    /// Same as NextStep: it follows nextid from the current row with no condition check.
    /// </summary>
    public void Skip() {
        NextStep();
    }


    private void GuideComplete() {
        // Setting the marker loads its row through the setter before the flag is raised, so
        // CurGuideConfigVo reflects the end step.
        CurGuideStep = 9999999;
        isGuideComplete = true;
        MediatorManager.Ins.GetBaseMediator<GuideMediator>().Close(null);
        // Listeners run after the guide view closes but before the menu and main views refresh.
        updateGuideCompleteDelegate?.Invoke();
        //更新活动状态
        MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshActivityBtn();
        MediatorManager.Ins.GetBaseMediator<MainMediator>().CheckGuideComplete();
    }

    public void SendGuildOpt(int type, int sceneId, int generalType = 0, int flag = 0) {
        // Packs the four values into one opt message. The type code is what NeedSendStep matches
        // against.
        GuideOptSendVo vo = new GuideOptSendVo();
        vo.type = type;
        vo.sceneId = sceneId;
        vo.generalType = generalType;
        vo.flag = flag;
        NetManager.Ins.SendSocket(vo);
    }

    //需要被暂停
    public bool NeedBuildingUpgradePause() {
        // True only for steps 1002080 to 1002100 inclusive whose row has pause == 1. For example
        // 1002090 with pause 1 is true, and 1002110 is false whatever its row says.
        if (1002080 <= CurGuideStep && CurGuideStep <= 1002100) {
            if (CurGuideConfigVo.pause == 1)
                return true;
        }
        return false;
    }

    //需要被暂停
    public bool NeedGeneralSupplyPause() {
        // Same rule for the general supply range, 1006000 to 1006070 inclusive.
        if (1006000 <= CurGuideStep && CurGuideStep <= 1006070) {
            if (CurGuideConfigVo.pause == 1)
                return true;
        }
        return false;
    }

    public int[] GetGuideGeneralTeam(int[] generalTypes) {
        // Tries three guide steps from latest to earliest. The first one reached whose scene
        // matches fills the team; otherwise the input is returned unchanged.
        int[] guideTeam = CreateGuideTeam(generalTypes, 1008220);
        if (guideTeam != null) {
            return guideTeam;
        }
        guideTeam = CreateGuideTeam(generalTypes, 1005030);
        if (guideTeam != null) {
            return guideTeam;
        }
        guideTeam = CreateGuideTeam(generalTypes, 1001020);
        if (guideTeam != null) {
            return guideTeam;
        }
        return generalTypes;
    }

    private int[] CreateGuideTeam(int[] generalTypes, int guideStep) {
        // Returns null when the step has not been reached, its row is missing, or its details1
        // scene is not the current scene.
        if (CurGuideStep >= guideStep) {
            var vo = ConfigManager.Ins.Get<GuideConfigVo>(guideStep);
            if (vo != null) {
                // Only the scene id from details1 has to match. An empty details2 still returns
                // the array unchanged.
                if (BattleMgr.Ins.curSceneId == GameUtil.IntParse(vo.details1)) {
                    if (vo.details2 != string.Empty) {
                        // details2 is a ';' list of values placed into the caller's array in
                        // place.
                        string[] generalGuideTypes = vo.details2.Split(';');
                        foreach (string type in generalGuideTypes) {
                            for (int i = 0; i < generalTypes.Length; i++) {
                                if (generalTypes[i] == 0) {
                                    // Each value divided by 100 (integer division) fills the next
                                    // zero slot. Example: {0,0,0} with "10101;20201" becomes
                                    // {101,202,0}, and values beyond the free slots are dropped.
                                    generalTypes[i] = GameUtil.IntParse(type) / 100;
                                    break;
                                }
                            }
                        }
                    }
                    return generalTypes;
                }
            }
        }
        return null;
    }
    public int GetInstanceGuideSceneID() {
        var guideVo = ConfigManager.Ins.Get<GuideConfigVo>(1013010);
        if(guideVo != null) {
            // int.Parse throws on text that is not a number. A missing row returns 0.
            return int.Parse(guideVo.GetSpDetails1());
        }
        return 0;
    }
    
    /// <summary>
    /// 通过阵营选择，设置当前地图位置到对应出生点，并且打开ui界面。
    /// </summary>
    private void PointOnAtkRewardByCamp()
    {
        // Camp 1 maps to town 101010, and camps 2 and 3 map to 201010 and 301010 with a -60 y
        // offset. Any other camp keeps town id 0 and a zero offset.
        var vo = RoleData.Ins.GetCurRole();
        var offset=Vector3.zero;
        if (vo != null)
        {
            var camp = vo.camp;
            var targetWorldId = 0;
            if (camp == 1)
            {
                targetWorldId = 101010;
            }
            else if (camp == 2)
            {
                targetWorldId = 201010;
                offset = new Vector3(0,-60f,0);
            }
            else if (camp == 3)
            {
                targetWorldId = 301010;
                offset = new Vector3(0,-60f,0);
            }
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().MSetMapPos(targetWorldId, offset, DirectArrowState.AtkCityReward);
            // The reward view for that town is refreshed with the guide instance scene id from row
            // 1013010.
            MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View[targetWorldId].RefreshRewardUI(GetInstanceGuideSceneID(), 999999);
        }
    }
}
