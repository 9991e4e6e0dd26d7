/*
 * Runs the step-by-step assistant guide as one shared instance. Start loads a GuideStepConfigVo,
 * checks per-event preconditions, resets the step index to -1 and calls ProcessStep. ProcessStep
 * moves the index forward, reads the config's parallel arrays at that index, and hands them to
 * DoStep. DoStep branches on the step type: it shows an arrow or a dialog through
 * AssistantGuideMediator, skips ahead, restarts with another config, or ends the run. Screens then
 * report the step they represent through CheckAssistantStep or CheckStep, which advances only when
 * that step is the one expected. curConfigVo, curEventID and curAssistantStepIndex make up the
 * run's state, and EndAssistant clears all three.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssistantMgr
{
    /// <summary>
    /// The only instance, so only one guide run can be in progress; a new Start replaces the state
    /// of the current one.
    /// </summary>
    public static readonly AssistantMgr Ins = new AssistantMgr();

    /// <summary>
    /// Set by Start only after the precondition check passes. DoStep reads it to choose
    /// event-specific variants and to restart with the same event; EndAssistant sets it back to 0.
    /// </summary>
    public int curEventID;//当前的事件ID  

    /// <summary>
    /// Null means no run is active. ProcessStep, AddStep, GetCurStepID and GetCurStepType test for
    /// null before reading it.
    /// </summary>
    public GuideStepConfigVo curConfigVo;//当前的配置

    /// <summary>
    /// Index into the config's parallel arrays (guideSteps, guideTypes, guideDirections,
    /// guideContents). It starts at -1 so that the first AddStep moves it to 0.
    /// </summary>
    public int curAssistantStepIndex = -1;//当前步骤

    /// <summary>
    /// Set to false when the guide panel is hidden or a reported step is being checked. Set back to
    /// true when a reported step does not match, or 0.2 s after the last step is reached while in a
    /// scene.
    /// </summary>
    public bool isCloseGuidePanel = true;//是否关闭引导界面

    public bool isFirstTimeShowTips = true;//首次显示

    private bool test = true;

    /// <summary>
    /// 开始
    /// </summary>
    public void Start(int eventID, int guideID)
    {
        // The config is looked up first. If guideID has no config, Start returns before closing
        // any panel or touching the run's state.
        curConfigVo = ConfigManager.Ins.Get<GuideStepConfigVo>(guideID);
        if (curConfigVo == null) return;

        // Both panels are closed before the precondition check, so they are closed even when the
        // start is then refused.
        CloseAssistantPanel();
        MediatorManager.Ins.GetBaseMediator<MonthLoginMediator>().Close();
        if (CanNotStartAssistant(eventID)) return;
     
        curEventID = eventID;
        // Reset to -1 so that the AddStep inside ProcessStep lands on step 0.
        curAssistantStepIndex = -1;

        ProcessStep();
    }

    /// <summary>
    /// 是否不能开启助手
    /// </summary>
    bool CanNotStartAssistant(int assistantID)
    {
        // A return of true means the start is blocked. Each blocking branch shows a localized tip
        // first. Event IDs not named in these branches are never blocked.
        bool flag = false;

        if (assistantID == 102 ||
            assistantID == 201 ||
            assistantID == 205)
        {
            // These three events are refused while BattleMgr reports a non-zero scene ID.
            if (BattleMgr.Ins.curSceneId != 0)
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(508));
                flag = true;
            }
        }
        else if (assistantID == 202)
        {
            if (MilitaryExploitsData.Ins.IsMilitaryFull())
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(509));
                flag = true;
            }
        }
        else if (assistantID == 103 || assistantID == 203)
        {
            // Allowed only when the scene type is none or town; any other scene type blocks these
            // two events.
            if (BattleMgr.Ins.curSceneType != ESceneType.none && BattleMgr.Ins.curSceneType != ESceneType.town)
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(510));
                flag = true;
            }
        }
        else if (assistantID == 206)
        {
            MeritMessageVo mVo = MilitaryExploitsData.Ins.curMeritMessageVoInfo;
            if (!mVo.canClaimCredit)
            {
                string warning = string.Empty;
                // The start is blocked whenever credit cannot be claimed. The tip text shown
                // depends only on whether tech 15 is unlocked.
                if (BuildingTechnologyData.Ins.IsTechUnLock(15))
                {
                    warning = Language.GetTextByLanguageId(511);
                }
                else
                {
                    warning = Language.GetTextByLanguageId(512);
                }
                MediatorManager.Ins.OpenTipsMediator(warning);
                flag = true;
            }
        }
        else if(assistantID == 305)
        {
            int state = InteralRefreshData.Ins.getGAGatherEventMessageVo.state;
            // State 0 blocks event 305. DoStep's case 14 reads this same state and switches to the
            // second text when it is 2.
            if (state == 0)
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(513));
                flag = true;
            }
        }

        return flag;
    }

    /// <summary>
    /// 处理引导步骤
    /// </summary>
    public void ProcessStep()
    {
        // AddStep runs first and can end the run by setting curConfigVo to null once the index
        // passes the last step. The null check that follows stops there in that case.
        AddStep();
        if (curConfigVo == null) return;
      
        // All four arrays are read at the same index. GetIndexValue returns the default value (0,
        // or null for a string) when an array is shorter than guideSteps.
        int guideType = GetIndexValue(curConfigVo.guideTypes, curAssistantStepIndex);
        int guideDirection = GetIndexValue(curConfigVo.guideDirections, curAssistantStepIndex);
        string strContent = GetIndexValue(curConfigVo.guideContents, curAssistantStepIndex);

        int stepType = GetIndexValue(curConfigVo.guideSteps, curAssistantStepIndex);

        DoStep(stepType, guideType, guideDirection, strContent);
    }

    /// <summary>
    /// 执行步骤
    /// </summary>
    void DoStep(int stepType, int guideType, int guideDirection, string content)
    {
        // The assistant yields to GuideMgr. While IsGuideComplete is false, the run ends here and
        // nothing is shown.
        if (GuideMgr.Ins.IsGuideComplete() == false)
        {
            EndAssistant();
            return;
        }

        LogUtil.Log_sl("DoStep 执行步骤：" + stepType);
        // Computed once before the switch. Step types with no case in GetGuidePosition get
        // Vector2.zero, and cases 27 and 39 treat Vector2.one as "target not found".
        Vector2 guildPosition = GetGuidePosition(stepType);

        // The content holds up to two parts split on '&': the normal hint, then a fallback message
        // used when the step cannot go on. For example, "A&B" gives content_one "A" and
        // content_two "B", while "A" alone leaves content_two null.
        string[] strArray = content.Split('&');
        string content_one = GetIndexValue(strArray, 0);
        string content_two = GetIndexValue(strArray, 1);

        switch (stepType)
        {
            case 1:
                // Steps 1 and 2 point at the button that opens a screen. If that screen is already
                // open, the step is skipped by recursing into ProcessStep.
                if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().IsOpen)
                {
                    ProcessStep();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 2: 
                if (MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsOpen)
                {
                    ProcessStep();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 3: 
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 4:
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 5: 
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 6: 
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 7: 
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 8: 
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 9: 
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            // These step types just show the configured guide at the position from
            // GetGuidePosition, with no extra checks.
            case 13:
            case 25:
            case 26:
            case 28:
            case 32:
            case 33:
            case 37:
            case 40:
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 58:
            case 60:
            case 61:
            case 62:
            case 63:
            case 64:
            case 65:
            case 66:
            case 67:
            case 71:
            case 72:
            case 74:
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 10:
                // For event 30021, the fallback dialog is shown and the run ends only when
                // HadNotGrantRedGeneral returns false. When it returns true, nothing is shown and
                // the run stays on this step.
                if (curEventID == 30021)
                {
                    if (!GeneralData.Ins.HadNotGrantRedGeneral())
                    {
                        // Guide type 3 is neither 1 nor 2, so ShowGuideUI takes the dialog path
                        // and ignores the position and direction passed here.
                        ShowGuideUI(3, Vector2.one, 0, content_two);
                        EndAssistant();
                    }
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 11:
                int openLevel = Singleton<CurConfigManager>.Ins.ExpeditionOpenPlayerLevel;
                RoleMessageVo roleMsgVo = RoleData.Ins.GetCurRole();
                // A null role also goes to the fallback dialog. Unlike case 12, this branch does
                // not end the run.
                if (roleMsgVo != null && roleMsgVo.level >= openLevel)
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                else
                {
                    ShowGuideUI(3, Vector2.zero, 0, content_two);
                }
                break;
            case 12:
                if (MediatorManager.Ins.GetBaseMediator<MenuMediator>().IsBtnTaskActive())
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                else
                {
                    ShowGuideUI(3, Vector2.one, 0, content_two);
                    EndAssistant();
                }
                break;
            case 14:
                string fiefContent = content_one;
                // Only event 305 with gather-event state 2 switches to the second text; every
                // other case uses the first.
                if (curEventID == 305)
                {
                    int state = InteralRefreshData.Ins.getGAGatherEventMessageVo.state;
                    if (state == 2)
                    {
                        fiefContent = content_two;
                    }
                }
                ShowGuideUI(guideType, guildPosition, guideDirection, fiefContent);
                break;
            case 15:
                // The instance list is scrolled first, and the position is then computed again.
                // The value from before the switch was taken before the scroll moved the target.
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().ScrollToPos(-50);
                guildPosition = GetGuidePosition(stepType);
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 16: 
                if (MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().HadAtkTask())
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                else
                {
                    // With no attack task, events 30001 and 30005 restart with config id × 100
                    // (config 12 becomes 1200) instead of ending. The return skips the rest of
                    // this case.
                    if (curEventID == 30001 || 
                        curEventID == 30005 )
                    {
                            // Start reloads the config and resets the index, so the current run is
                            // replaced rather than continued.
                            Start(curEventID, curConfigVo.id * 100);
                            return;
                    }
                    ShowGuideUI(3, Vector2.one, 0, content_two);
                    EndAssistant();
                }
                break;
            case 17:
                // Hides the guide panel without ending the run, so a later CheckStep can still
                // advance it.
                AssistantGuidePanelShowNone();
                break;
            case 18:
                if(BattleMgr.Ins.curSceneId != 0)
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                else
                {
                    // Outside a scene, the run restarts with the config whose ID is this config's
                    // ID × 100.
                    Start(curEventID, curConfigVo.id * 100);
                    return;
                }
                break;
            case 19: 
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 20:
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one); 
                break;
            case 21:
            case 22:
            case 23:
            case 24: 
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().ScrollToPos(410);
                guildPosition = GetGuidePosition(stepType);
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 27:
                // Vector2.one is the value GetGuidePosition passes through when no first title
                // exists; in that case the step is skipped.
                if (guildPosition == Vector2.one)
                {//不存在
                    ProcessStep();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one); 
                }
                break;
            case 29:
                // The guide is shown inside the callback, so it appears only after the building
                // view has focused. It uses the position computed before focusing, with the
                // dialog-box flag set.
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(5, delegate ()
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one, true);
                });
                break;
            case 30://勇名弹框 收集碎片 顶部第一个领奖项
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(1, delegate ()
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one, false);
                });
                break;
            case 31: 
                int theCity = WorldData.Ins.FindAffairsCityID();
                // A city ID of 0 means no city was found. That path shows content_two as a tip,
                // closes the guide panel and ends the run.
                if (theCity != 0)
                {
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(theCity, DirectArrowState.AffairDirect);
                    // The guide is opened with empty content and then hidden at once. The map
                    // arrow set by SetMapPos does the pointing, and the run stays active.
                    ShowGuideUI(guideType, Vector2.zero, 0, string.Empty);
                    AssistantGuidePanelShowNone();
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(content_two);
                    MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().Close();
                    EndAssistant();
                }
                break;
            case 34: 
                // There are three outcomes. If the banquet is not activated, the fallback is shown
                // and the run ends. If it is already checked, the step is skipped after a delay.
                // Otherwise the guide is shown.
                if (!MediatorManager.Ins.GetBaseMediator<RecruitMediator>().IsBanquetActivated())
                {
                    ShowGuideUI(3, Vector2.zero, guideDirection, content_two);
                    EndAssistant();
                }
                else if(MediatorManager.Ins.GetBaseMediator<RecruitMediator>().IsChecked())
                {
                    // SkipStep advances through a 0.1 s one-shot timer instead of recursing at
                    // once as cases 38, 41 and 43–45 do.
                    SkipStep(0.1f);
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 35:
            case 36: 
                // 37 − stepType maps step 35 to IsChecked(2) and step 36 to IsChecked(1).
                if (MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().IsChecked(37 - stepType))
                {
                    SkipStep(0.1f);
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 38:
            case 41:
                // 42 − stepType maps step 38 to IsChecked(4) and step 41 to IsChecked(1). A match
                // advances immediately, with no timer.
                if (MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().IsChecked(42 - stepType))
                {
                    ProcessStep();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 39:
                if (guildPosition == Vector2.one)
                { //不存在则结束功能
                    ShowGuideUI(3, Vector2.zero, guideDirection, content_two);
                    EndAssistant();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 42:
                int cityID = WorldData.Ins.GetArmyStarCityID();
                // A non-zero city ID centres the map on that city and advances straight away. The
                // next step then points inside the map.
                if (cityID != 0)
                {
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().SetMapPos(cityID, DirectArrowState.CityDirect);
                    ProcessStep();
                }
                else
                {
                    // This reads the fourth guideContents entry directly by index, not through the
                    // '&' split of the current step's text.
                    ShowGuideUI(3, Vector2.one, 0, curConfigVo.guideContents[3]);
                    EndAssistant();
                }
                break;
            case 43:
            case 44:
            case 45:
                // 46 − stepType maps steps 43, 44 and 45 to IsChecked(3), (2) and (1).
                if (MediatorManager.Ins.GetBaseMediator<EquipMediator>().IsChecked(46 - stepType))
                {
                    ProcessStep();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 46:
                // The panel is hidden while the building view is focusing, and the guide reappears
                // in the callback. Step 46's position is the fixed point returned by
                // GetGuidePosition.
                AssistantGuidePanelShowNone();
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(15, delegate ()
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                });
                break;
            case 47: 
                AssistantGuidePanelShowNone();
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(18, delegate ()
                {
                    // The callback changes the captured guildPosition. With product above 0, the
                    // arrow is moved up 66 units from the button position; with none, the step is
                    // skipped.
                    if (BuildingData.Ins.GetBuilding(18).GetProduct() > 0)
                    {
                        guildPosition += new Vector2(0, 66f);
                        ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                    }
                    else
                    {
                        ProcessStep();
                    }
                });
                break;
            case 57:
                if (!MediatorManager.Ins.GetBaseMediator<GeneralTeamChangeMediator>().IsBtnToTavernActive())
                {
                    ShowGuideUI(3, Vector2.zero, guideDirection, content_two);
                    EndAssistant();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 59:
                MediatorManager.Ins.GetBaseMediator<BuildingMediator>().FocusPosition(9, delegate ()
                {
                    // If the fast-function button of building 9 is not active after focusing, the
                    // run restarts with the config ID × 100 instead of pointing at it.
                    if(MediatorManager.Ins.GetBaseMediator<BuildingMediator>().IsBtnFastFunctionActive(9))
                    {
                        ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                    }
                    else
                    {
                        Start(curEventID, curConfigVo.id * 100);
                    }
                });
                break;
            case 68:
                // Scrolled the same way as case 15, but the target index is 1. The position is
                // computed again after the scroll.
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().ScrollToPos(-50);
                guildPosition = GetGuidePosition(stepType);
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                break;
            case 70:
                // Skipped when the general team screen is already open, in the same way as steps 1
                // and 2.
                if (MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().IsOpen)
                {
                    ProcessStep();
                }
                else
                {
                    ShowGuideUI(guideType, guildPosition, guideDirection, content_one);
                }
                break;
            case 100:
                // The same as the plain cases, except that the dialog-box flag is set.
                ShowGuideUI(guideType, guildPosition, guideDirection, content_one, true);
                break;
        }
    }


    /// <summary>
    /// 关闭助手界面
    /// </summary>
    void CloseAssistantPanel()
    {
        MediatorManager.Ins.GetBaseMediator<AssistantMediator>().Close();
    }

    /// <summary>
    /// 助手界面不显示
    /// </summary>
    public void AssistantGuidePanelShowNone()
    {
        // Acts only when the guide panel is open. It hides the content through ShowNone rather
        // than Close, and records that in isCloseGuidePanel.
        if (MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().IsOpen)
        {
            MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().ShowNone();
            isCloseGuidePanel = false;
        }
    }

    /// <summary>
    /// 显示引导界面
    /// </summary>
    void ShowGuideUI(int guideType, Vector2 pos, int guideDirection, string content, bool showDialogBox = false)
    {
        // Guide types 1 and 2 draw an arrow at pos pointing in guideDirection. Any other type
        // shows a dialog, and pos and direction are then ignored.
        if (guideType == 1 || guideType == 2)
        {//箭头
            GuideArrow(pos, guideType, guideDirection, content);
        }
        else
        {//对话框
            GuideDialog(content, showDialogBox);
        }
    }

    /// <summary>
    /// 箭头
    /// </summary>
    void GuideArrow(Vector2 centerPosition, int guideType, int guideDirection, string content)
    {
        // The panel is opened before every arrow or dialog is drawn, so each step can show its
        // guide whether or not an earlier step opened the panel.
        MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().Open();
        MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().ShowArrow(centerPosition, guideType, guideDirection, content);
    }

    void GuideDialog(string content, bool showDialogBox = false)
    {
        MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().Open();
        MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().ShowDialog(content, showDialogBox);
    }

    /// <summary>
    /// 检查引导步骤
    /// </summary>
    /// <param name="stepType"></param>
    /// <param name="waitTime">检查前等待时间</param>
    public void CheckAssistantStep(AssistantStepTypes stepType, float waitTime = 0)
    {
        // A wait of 0 checks at once. Any other value hides the guide panel and runs the check
        // through a one-shot timer after that many seconds.
        if (waitTime == 0)
        {
            CheckStep(stepType);
        }
        else
        {
            AssistantGuidePanelShowNone();
            TimerMgr.Ins.AddTimer(delegate (object[] arg) {
                CheckStep(stepType);
            }, waitTime, TimerMgr.eTaskType.OneTime);
        }
    }

    /// <summary>
    /// 检查引导步骤
    /// </summary>
    public void CheckStep(AssistantStepTypes stepType)
    {
        // If the guide panel is not open, the run ends instead of advancing.
        if (MediatorManager.Ins.GetBaseMediator<AssistantGuideMediator>().IsOpen == false)
        {
            EndAssistant();
            return;
        }

        // Entering city info while a general is supplying shows a warning and ends the run,
        // whatever step was expected.
        if (stepType == AssistantStepTypes.CityInfoEntry)
        {
             if(GeneralData.Ins.IsGeneralSupplying())
            {
                string supplyWarning = Language.GetTextByLanguageId(514);
                ShowGuideUI(3, Vector2.zero, 0, supplyWarning);
                EndAssistant();
                return;
            }
        }
        // 逻辑判断该不该继续流程
        // 因为引导要经历的界面是固定，比如 世界地图-驻守按钮》驻守详细界面》城市功能界面
        // 但是从世界地图进去，和从驻守界面返回城市功能界面的状态不一样
        if (curAssistantStepIndex >= 0 && curAssistantStepIndex < curConfigVo.guideSteps.Length)
        {
            // The index range test short-circuits before curConfigVo is read. After EndAssistant
            // the index is -1, so nothing happens here. For example, with guideSteps {1, 25, 26}
            // and index 1, reporting 25 advances the run while reporting 26 ends it.
            isCloseGuidePanel = false;
            int curStep = curConfigVo.guideSteps[curAssistantStepIndex];
            if ((int)stepType == curStep)
            {
                ProcessStep();
            }
            else
            {
                isCloseGuidePanel = true;
                EndAssistant();
            }
        }
    }

    /// <summary>
    /// 添加一步
    /// </summary>
    void AddStep()
    {
        // Works with an example of three steps: the index goes from -1 to 0, 1, then 2. The next
        // call makes it 3, which is at least the length, so the run ends.
        if (curConfigVo == null) return;

        curAssistantStepIndex++;
        if (curAssistantStepIndex >= curConfigVo.guideSteps.Length)
        {
            EndAssistant();
        }
        else if (curAssistantStepIndex == curConfigVo.guideSteps.Length - 1)
        {
            // On the last step, and only while in a scene, isCloseGuidePanel is set back to true
            // after 0.2 s through a one-shot timer.
            if (BattleMgr.Ins.curSceneId != 0)
            {//允许返回的界面
                TimerMgr.Ins.AddTimer(delegate (object[] arg) {
                    isCloseGuidePanel = true;
                }, 0.2f, TimerMgr.eTaskType.OneTime);
            }
        }
    }

    /// <summary>
    /// 获取引导位置
    /// </summary>
    Vector2 GetGuidePosition(int stepType)
    {
        // Step types with no case here return Vector2.zero.
        Vector2 pos = new Vector2();

        switch (stepType)
        {
            case 1: 
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnWordPos;
                break;
            case 2: 
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnBuildingPos;
                break;
            case 3:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnBuildPos;
                break;
            case 4:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnInstancePos;
                break;
            case 5:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnSacrifice;
                break;
            case 6: 
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnStrategics;
                break;
            case 7: 
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnEquip;
                break;
            case 8:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnGem;
                break;
            case 9:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnTavern;
                break;
            case 10:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnMGeneral;
                break;
            case 11:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnExpedition;
                break;
            case 12://任务
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnTaskPos;
                break;
            case 13: 
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnFiefPos;
                break;
            case 15:
                pos = MediatorManager.Ins.GetBaseMediator<InstanceMediator>().GetTargetPos(0);
                break;
            case 16:
                pos = MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().FirstAtkTaskPos();
                break;
            case 18:
                pos = MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().BtnBackToBattlePos;
                break;
            case 19:
                pos = MediatorManager.Ins.GetBaseMediator<BattleMediator>().BtnExpPos;
                break;
            case 20:
                pos = MediatorManager.Ins.GetBaseMediator<BattleMediator>().BtnMilPos;
                break;
            case 21:
                pos = MediatorManager.Ins.GetBaseMediator<InstanceMediator>().GetTargetPos(2);
                break;
            case 22:
                pos = MediatorManager.Ins.GetBaseMediator<InstanceMediator>().GetTargetPos(4);
                break;
            case 23:
                pos = MediatorManager.Ins.GetBaseMediator<InstanceMediator>().GetTargetPos(3);
                break;
            case 24:
                pos = MediatorManager.Ins.GetBaseMediator<InstanceMediator>().GetTargetPos(5);
                break;
            case 25: 
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnGuardPos;
                break;
            case 26: 
                pos = MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().BtnMilitaryPos;
                break;
            case 27:
                pos = MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().GetFirstMilitaryTitlePos();
                // Vector2.one marks "no title found" and is passed through unchanged, so DoStep's
                // case 27 can detect it. A real position is shifted by (288, −10).
                if(pos != Vector2.one)
                {
                    pos += new Vector2(288, -10);
                }
                break;
            case 28:
                pos = MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().ClaimCreditPos;
                break;
            case 32://生产兵详细 已加号
                pos = MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().BtnIntegerRefreshPos;
                break;
            case 33://采集 5块石头 按钮
                pos = MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().GetMaxStonePos();//从大块的第一个去找
                break;
            case 34: 
                pos = MediatorManager.Ins.GetBaseMediator<RecruitMediator>().BanquetPos;
                break;
            case 35:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().CbGeneralPos;
                break;
            case 36:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().CbTeamPos;
                break;
            case 37:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().GetFirstGeneralPos();
                break;
            case 38:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().CbUpGrade;
                break;
            case 39:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().GetFirstLoyalPos();
                break;
            case 40:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().GetFirstGemPos();
                break;
            case 41:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().CbEquip;
                break;
            case 43:
                pos = MediatorManager.Ins.GetBaseMediator<EquipMediator>().CbCreatePos;
                break;
            case 44:
                pos = MediatorManager.Ins.GetBaseMediator<EquipMediator>().CbReinForce;
                break;
            case 45:
                pos = MediatorManager.Ins.GetBaseMediator<EquipMediator>().CbStarUpPos;
                break;
            case 46:
                pos = new Vector2(177, -9);
                break;
            case 47:
                pos = MediatorManager.Ins.GetBaseMediator<BuildingMediator>().GetBtnFastFunctionPos(18);
                break;
            case 49: 
                pos = MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().CbCavalry;
                break;
            case 50:
                pos = MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().BtnSidePos;
                break;
            case 51:
                pos = MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().FirstSideTaskPos();
                break;
            case 52:
                pos = MediatorManager.Ins.GetBaseMediator<BuildingBuildMediator>().FirstUpBuildPos();
                break;
            case 53:
                pos = MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().BtnProductionPos;
                break;
            case 54:
                pos = MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().BtnApplyFief;
                break;
            case 55:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnActivity;
                break;
            case 56:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().GetGeneralFivePos();
                break;
            case 57:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamChangeMediator>().BtnToTavern;
                break;
            case 58:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().CbLoyal;
                break;
            case 59:
                pos = new Vector2(0,61);// 快捷功能上方第一个按钮
                break;
            case 60:
                pos = MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().BtnShow;
                break;
            case 61:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().BtnGrant;
                break;
            case 62:
                pos = MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().GetGeneralListFirstRed();//找第一个出现的红点
                break;
            case 63:
                pos = new Vector2(-93,-13);
                break;
            case 64:
                pos = MediatorManager.Ins.GetBaseMediator<VitalityMediator>().HundredRewardPos;
                break;
            case 65:
                pos = MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().GetTwoLevyPos(1);
                break;
            case 66:
                pos = MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().GetTwoLevyPos(2);
                break;
            case 67:
                pos = MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().BtnDefPos;
                break;
            case 68:
                pos = MediatorManager.Ins.GetBaseMediator<InstanceMediator>().GetTargetPos(1);
                break;
            case 70:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnGeneral;
                break;
            case 71:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnFlagPos;
                break;
            case 72:
                pos = MediatorManager.Ins.GetBaseMediator<MenuMediator>().BtnCountryWar;
                break;
            case 74:
                pos = MediatorManager.Ins.GetBaseMediator<AtkTaskMediator>().RebelPos();
                break;
        }

        return pos;
    }

    /// <summary>
    /// Adds up localPosition from this transform up the parent chain. It stops at a transform whose
    /// parent is named "Anchor" or that has no parent; that transform's own position is added, but
    /// the Anchor's is not. For example, a child at (10, 5) under a panel at (100, 0) under Anchor
    /// gives (110, 10 − 5 = 5). Rotation and scale are not applied.
    /// </summary>
    public Vector2 GetGoPos(Transform trans)
    {
        //up to the UI's Anchor, or to the UI root where there is none
        if (trans.parent != null && trans.parent.name != "Anchor")
        {
            return new Vector2(trans.localPosition.x, trans.localPosition.y) + GetGoPos(trans.parent);
        }
        else
        {
            return new Vector2(trans.localPosition.x, trans.localPosition.y);
        }
    }

    Vector2 GetEventPos(int townID)
    {
        // Returns the position of a town's affair-event button found through the world map's town
        // views, or Vector2.zero when the town has no view there.
        Dictionary<int, TownComponent> dicTownIdView = MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View;
        if (dicTownIdView.ContainsKey(townID))
        {
            return GetGoPos(dicTownIdView[townID].btn_affair_event.tf);
        }
        return Vector2.zero;
    }

    /// <summary>
    /// 获取当前的步骤ID[经过结束处理之后]
    /// </summary>
    public int GetCurStepID()
    {
        // Returns 0 when no run is active or the index is outside guideSteps, such as -1 just
        // after Start or after EndAssistant.
        if (curConfigVo != null && curAssistantStepIndex >= 0 && curAssistantStepIndex < curConfigVo.guideSteps.Length)
        {
            return curConfigVo.guideSteps[curAssistantStepIndex];
        }
        return 0;
    }

    /// <summary>
    /// 跳过
    /// </summary>
    void SkipStep(float waitTime)
    {
        // Advances after waitTime seconds through a one-shot timer, so the step change is not made
        // during the current call.
        TimerMgr.Ins.AddTimer(delegate (object[] arg) {
            ProcessStep();
        }, waitTime, TimerMgr.eTaskType.OneTime);
    }

  

    /// <summary>
    /// 获取数组下标为index的值，若不存在则返回空值
    /// </summary>
    T GetIndexValue<T>(T[] array, int index)
    {
        // For int arrays an out-of-range index gives 0, and for string arrays it gives null.
        T ret = default(T);
        if (index >= 0 && index < array.Length)
        {
            ret = array[index];
        }
        return ret;
    }

    /// <summary>
    /// 结束助手
    /// </summary>
    public void EndAssistant()
    {
        // Clears only the run state. The guide panel is not closed here, and isCloseGuidePanel is
        // not reset, so callers that need the panel gone close it themselves, as DoStep's case 31
        // does.
        curConfigVo = null;
        curEventID = 0;
        curAssistantStepIndex = -1;
    }

    /// <summary>
    /// 获取当前步骤类型
    /// </summary>
    /// <returns></returns>
    public int GetCurStepType()
    {
        if (curConfigVo != null)
        {
            // Gives the same value as GetCurStepID for an in-range index. GetIndexValue returns 0
            // outside the range.
            return GetIndexValue(curConfigVo.guideSteps, curAssistantStepIndex);
        }
        return 0;
    }

    /// <summary>
    /// 绑定寻龙诀
    /// </summary>
    public void CheckGuideBind(ERare rare,int grantState)
    {
        // A grant state of 3 never starts a guide. For the two rarities handled, a guide starts
        // only if the player holds at least one of the matching item.
        if(grantState == 3)
        {
            return;
        }
        if(rare == ERare.cheng)
        {
            ItemVo curItem = ItemData.Ins.GetItem(1050101);
            if(curItem != null && curItem.messageVo != null && curItem.messageVo.itemNum > 0)
            {
                Start(30023,58);
            }
        }
        else if(rare == ERare.hong)
        {
            ItemVo curItem = ItemData.Ins.GetItem(1050102);
            if (curItem != null && curItem.messageVo != null && curItem.messageVo.itemNum > 0)
            {
                Start(30024, 59);
            }
        }
    }

    /// <summary>
    /// 道具变化
    /// </summary>
    public void UpdateItem(int itemId)
    {
        int userLevel = RoleData.Ins.GetCurRole().level;
        SystemOpenConfigVo config = ConfigManager.Ins.Get<SystemOpenConfigVo>(30025);
        // The range is inclusive at both ends. For example, with LevelUnLock {10, 20}, levels 10
        // through 20 pass. The email panel is closed for any item ID within this range, even when
        // neither item matches.
        if (userLevel >= config.LevelUnLock[0] && userLevel <= config.LevelUnLock[1])
        {
            MediatorManager.Ins.GetBaseMediator<EmailMediator>().Close();
            if (itemId == 1030401)
            {//四级将领令
                Start(30025, 60);
            }
            else if (itemId == 1030402)
            {//六级酒券
                Start(30026, 61);
            }
        }
    }

    public void CheckRebelGuide()
    {
    }
}
