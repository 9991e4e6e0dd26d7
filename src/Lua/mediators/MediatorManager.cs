/*
 * Keeps one UI mediator per concrete type and drives the game's screen flow, popups and tips
 * through them. Mediators are registered with AddBaseMediator and then fetched by type; most
 * methods here call GetBaseMediator<T>, which yields null for an unregistered type, so
 * registration must come first. OpenWin and CloseWin share curMaxDepthOffset to stack non-fixed
 * windows in depth and z. Entering the game runs StartEnterGame, then a timer, then RoleEntry,
 * which closes the login screens, initialises map and quest data and picks battle re-entry, the
 * guide or the world map. The popup helpers fill a PopUpVo and pass it to a popup mediator;
 * CheckConsumeItemIsEnough compares the current role's resources before it runs a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MediatorManager
{
    /// <summary>
    /// Shared instance; the popup lambdas below also reach the manager through it.
    /// </summary>
    public static readonly MediatorManager Ins = new MediatorManager();

    /// <summary>
    /// Default font size for every popup built here unless a caller passes its own.
    /// </summary>
    private const int POPUP_FONT_SIZE = 22;
    /// <summary>
    /// Divisor that turns a depth offset into a z position: offset 30 gives z = -3 (integer
    /// division).
    /// </summary>
    private const int Z_OFFSET = 10;
    /// <summary>
    /// Step added to the running depth for each non-fixed window opened and removed for each one
    /// closed.
    /// </summary>
    private const int D_OFFSET = 10;

    /// <summary>
    /// One instance per concrete mediator type, keyed by that exact type (a subclass gets its own
    /// entry).
    /// </summary>
    private Dictionary<Type, BaseMediator> dicBaseMediator = new Dictionary<Type, BaseMediator>();
    /// <summary>
    /// Running depth of the topmost non-fixed window, raised by OpenWin and lowered by CloseWin.
    /// </summary>
    private int curMaxDepthOffset = 0;

    /// <summary>
    /// 是否处于副本中
    /// </summary>
    public bool isBattle = false;

    /// <summary>
    /// 当前显示的界面是否为战斗界面
    /// </summary>
    public bool isBattleMediator = false;

    public MediatorManager()
    {
    }

    public void AddBaseMediator<T>() where T : BaseMediator, new()
    {
        // The instance is built before the duplicate check, so on a repeated type it is dropped
        // and the first registration stays.
        T type = new T();
        Type mediatorType = typeof(T);

        if (!this.dicBaseMediator.ContainsKey(mediatorType)) {
            this.dicBaseMediator.Add(mediatorType, type);
        }
    }

    public T GetBaseMediator<T>() where T : BaseMediator
    {
        BaseMediator baseMediator = null;
        // TryGetValue leaves baseMediator null when the type is absent, and the as-cast then
        // returns null.
        dicBaseMediator.TryGetValue(typeof(T), out baseMediator);
        return baseMediator as T;
    }
    /// <summary>
    /// 根据界面名称获取界面对象
    ///  <para> 业务逻辑慎用，性能很差需要反射</para>
    /// </summary>
    /// <param name="mediatorTypeName"></param>
    /// <returns></returns>
    public BaseMediator GetBaseMediator(string mediatorTypeName)
    {
        // Linear scan matching the short type name (no namespace); returns the first match in
        // dictionary order, or null when none matches.
        foreach (BaseMediator baseMediator in this.dicBaseMediator.Values)
        {
            if (baseMediator.GetType().Name == mediatorTypeName)
            {
                return baseMediator;
            }
        }

        return null;
    }

    /// <summary>
    /// 断线重连，关闭所有打开的界面
    /// </summary>
    public void ResetAllWin()
    {
        foreach (var item in dicBaseMediator.Values)
        {
            // Only mediators flagged isInit get DestoryWin, so windows never built are skipped.
            if (item.isInit)
            {
                item.DestoryWin();
            }
        }
    }

    public void OpenWin(BaseMediator bm)
    {
        // ExclusionGroup runs before the fixed check, so fixed windows go through it too.
        WindowLayoutMgr.Ins.ExclusionGroup(bm);

        if (bm.IsFixed) return;

        // Each non-fixed open raises the running depth: the first open gives offset 10 and z = -1,
        // the second 20 and z = -2.
        curMaxDepthOffset += D_OFFSET;
        LogUtil.Log_landetor("curMaxDepthOffset " + curMaxDepthOffset);
        bm.SetDepthOffset(curMaxDepthOffset);
        Vector3 v3 = bm.Position;
        // -curMaxDepthOffset / Z_OFFSET is integer division done before conversion to float, so z
        // steps in whole units.
        bm.Position = new Vector3(v3.x, v3.y, -curMaxDepthOffset / Z_OFFSET);
    }

    /// <summary>
    /// Fixed windows leave the stack alone. For the rest, every open non-fixed window whose offset
    /// is above the closed one gets SetDepthOffset(-D_OFFSET), and the closed window gets
    /// SetDepthOffset(-depth). For example, with A at 10, B at 20 and C at 30, closing B passes -10
    /// to C and -20 to B.
    /// </summary>
    public void CloseWin(BaseMediator bmCur)
    {
        //关闭固定界面 不影响层次顺序
        if (bmCur.IsFixed) return;

        //获取基准层次
        int depth = bmCur.GetDepthOffset();

        foreach (KeyValuePair<Type, BaseMediator> item in this.dicBaseMediator)
        {
            BaseMediator bm = item.Value;

            // Fixed or closed windows are never shifted; the closed window itself is skipped by
            // the greater-than test.
            if (bm.IsFixed || !bm.IsOpen) continue;

            if (bm.GetDepthOffset() > depth)
            {
                bm.SetDepthOffset(-D_OFFSET);
            }
        }

        // The counter falls by one step for every non-fixed close, matching the single step added
        // in OpenWin.
        curMaxDepthOffset -= D_OFFSET;

        bmCur.SetDepthOffset(-depth);

        Vector3 v3 = bmCur.Position;
        // The closed window's z goes back to 0, undoing the z set in OpenWin.
        bmCur.Position = new Vector3(v3.x, v3.y, 0);
    }

    /// <summary>
    /// 开始进入游戏 如果角色列表为空 进入创建界面 不为空 进入世界页面
    /// </summary>
    public void StartEnterGame()
    {
        #region 当前选择的服务器角色存在 重SDK走 进入选择的服务器
        // The game socket heartbeat starts before the delayed entry is scheduled.
        LANDETOR.Net.SocketManager.Ins.socketGame.StartHeartBeat();

        // EnterGame runs once, 0.1 seconds later, through TimerMgr rather than being called
        // directly here.
        TimerMgr.Ins.AddTimer(new TimerMgr.ParamsDelegate(this.EnterGame), 0.1f, TimerMgr.eTaskType.OneTime, 0);
        #endregion
    }

    /// <summary>
    /// Adapter matching the timer's params delegate; the arguments are ignored.
    /// </summary>
    private void EnterGame(params object[] args)
    {
        this.RoleEntry();
    }

    public void RoleEntry()
    {
        // 聊天服务器连线成功
        RoleData.Ins.ChatServerConnectSuccess();
        // Each of these Close calls needs its mediator registered, since GetBaseMediator returns
        // null otherwise.
        this.GetBaseMediator<StartMediator>().Close();

        //显示准备界面
        this.GetBaseMediator<LoginMediator>().Close();
        this.GetBaseMediator<CampSelectMediator>().Close();
        this.GetBaseMediator<RoleCreateMediator>().Close();

        #region 所有准备数据
        // Map, navigation and quest data are initialised before any branch, so every entry path
        // below has them ready.
        MapManager.Ins.Init();
        MapNavManager.Ins.Init();
        QuestManager.Ins.Init();
        #endregion
        // A non-zero current scene id means the player was inside a scene when the connection was
        // rebuilt.
        if (BattleMgr.Ins.curSceneId != 0)  // 断线重连
        {
            // The guide message is sent when the guide battle is unfinished or the scene is the
            // guide's instance scene; any other scene is re-entered through BattleData with
            // argument 1.
            if (!GuideMgr.Ins.IsGuideBattleComplete() || BattleMgr.Ins.curSceneId == GuideMgr.Ins.GetInstanceGuideSceneID())
            {
                GuideMgr.Ins.SendGuildOpt(2, BattleMgr.Ins.curSceneId, 0, 0);
            }
            else
            {
                BattleData.Ins.SendPlayerEnterScene(BattleMgr.Ins.curSceneId, 1);
            }
        }
        else    // 断线重新进入
        {
            //检测是否有引导任务进行中
            if (!GuideMgr.Ins.IsGuideComplete())
            {
                // An unfinished guide starts the guide and completes the progress screen instead
                // of opening the world.
                GuideMgr.Ins.Start();

                //出生点
                this.GetBaseMediator<ProgressMediator>().ProgressComplete();
            }
            else
            {
                OpenWorld();
            }
        }
    }

    /// <summary>
    /// Shared overlay opened by the building, world and battle screens alike.
    /// </summary>
    private void OpenMain()
    {
        this.GetBaseMediator<MainMediator>().Open();
        this.GetBaseMediator<MarqueeMediator>().Open();
        this.GetBaseMediator<MilitaryExploitsMediator>().Open();
    }

    /// <summary>
    /// 打开主城
    /// </summary>
    public void OpenBuilding()
    {
        OpenMain();
        // The flag is cleared because the building screen is not the battle screen.
        this.isBattleMediator = false;
        //播放音效
        SoundManager.Ins.bgmPlayer.Play("zhucheng");
        // MenuMediator is opened for both the building and the world screens; IsWorld(false) then
        // sets it to building mode.
        this.GetBaseMediator<BuildingMediator>().Open();
        this.GetBaseMediator<MenuMediator>().Open();

        //设置打开菜单
        this.GetBaseMediator<MenuMediator>().IsWorld(false);
    }

    public void OpenWorld()
    {
        // Same sequence as OpenBuilding, but with world music, the world map and the menu set to
        // world mode.
        OpenMain();
        this.isBattleMediator = false;
        //播放音效
        SoundManager.Ins.bgmPlayer.Play("shijie");
        this.GetBaseMediator<WorldMapMediator>().Open();
        this.GetBaseMediator<MenuMediator>().Open();
        this.GetBaseMediator<MenuMediator>().IsWorld(true);
    }

    public void OpenBattle()
    {
        // Everything except the overlays in CloseAllMediator's skip list is closed before the
        // battle HUD opens.
        CloseAllMediator();
        OpenMain();
        this.isBattleMediator = true;
        //播放音效
        SoundManager.Ins.bgmPlayer.Play(SoundConst.GetFightBgm());
        this.GetBaseMediator<BattleMediator>().Open();
    }
    public void CloseAllMediator()
    {
        foreach (var item in dicBaseMediator.Values)
        {
            // These overlay types stay up; Close is called on every other registered mediator,
            // open or not.
            if (item is MarqueeMediator || item is GuideMediator || item is ProgressMediator || item is DebugMediator || item is ConnectMediator || item is TipMediator ||
                item is FgMediator || item is MaskMediator || item is AssistantGuideMediator) continue;
            item.Close();
        }
    }

    /// <summary>
    /// 进入战场
    /// </summary>
    /// <param name="battleFieldId"></param>
    public void EntryBattleField(int battleFieldId)
    {
        // In a country war the caller's id is replaced by the id stored in CountryWarData.
        if (BattleMgr.Ins.curCityWarType == ECityWarType.CountryWar)
        {
            battleFieldId = CountryWarData.Ins.countryWarBattleFieldId;
        }
        MapManager.Ins.ChangeMap(battleFieldId);
        // isBattle is set before OpenBattle, so code that runs while the battle screen opens
        // already sees it.
        isBattle = true;
        OpenBattle();
    }
    public void ExitBattleField(bool isForce = false)
    {
        // The battle flag is cleared and the battlefield is emptied before the sequence switches
        // back to main.
        isBattle = false;
        Battlefield.Ins.Clear();
        MySceneManager.Ins.ChangeSequence("main");

        // A forced exit opens no screen; the caller decides what to show next.
        if (isForce)
        {

        }
        else
        {
            // Camp 0 returns to the building screen; any other camp, or no current role, opens the
            // world.
            if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().camp == 0)
                OpenBuilding();
            else
            {
                OpenWorld();
            }
        }
    }
    /// <summary>
    /// 打开广播
    /// </summary>
    /// <param name="str"></param>
    public void OpenConnectMediator(string str)
    {
        // Shows the given text through ConnectMediator.OpenVo.
        this.GetBaseMediator<ConnectMediator>().OpenVo(str);
    }
    public void CloseConnectMediator()
    {
        this.GetBaseMediator<ConnectMediator>().Close();
    }
    /// <summary>
    /// 打开加载界面
    /// </summary>
    /// <param name="voidDelegate">加载完成后回调</param>
    public void OpenLoading(ETransitionMediatorType type, VoidDelegate voidDelegate)
    {
        // The callback is handed to TransitionMediator, which runs it when loading is done.
        this.GetBaseMediator<TransitionMediator>().OpenLoading(type, voidDelegate);
    }

    /// <summary>
    /// 打开一个按钮的跳转界面
    /// </summary>
    public void OpenPopUpMediatorOne(string content, VoidDelegate sureDelegate = null)
    {
        // Empty strings are passed for the confirm label and the title.
        OpenPopUpMediatorOne(content, sureDelegate, string.Empty, string.Empty);
    }

    /// <summary>
    /// 打开一个测试用的提示信息
    /// </summary>
    /// <param name="content"></param>
    public void OpenSysPopUpMediatorOneDebug(string content)
    {
        // Single-button popup on the system popup mediator with a fixed confirm label and no
        // callback.
        PopUpVo vo = new PopUpVo();
        vo.content = content;
        vo.strSure = "ok debug";
        vo.fontSize = POPUP_FONT_SIZE;

        this.GetBaseMediator<SysPopUpMediator>().OpenPupUp(vo);
    }

    public void OpenPopUpMediatorOne(string content, VoidDelegate sureDelegate, string strSure, string strTitle, int fontSize = POPUP_FONT_SIZE)
    {
        // Single-button popup: isTwo is left unset, and the callback runs on confirm.
        PopUpVo vo = new PopUpVo();
        vo.content = content;
        vo.delegateSure = sureDelegate;
        vo.strSure = strSure;
        vo.strTitle = strTitle;
        vo.fontSize = fontSize;

        this.GetBaseMediator<PopUpMediator>().OpenPupUp(vo);
    }

    /// <summary>
    /// Rice shortage: uses tip config 318, replaces every "%s" with the needed count, and on
    /// confirm runs closeUIDel and then opens SacrificeMediator with the given type and source. If
    /// the config is missing, nothing is shown and no callback runs.
    /// </summary>
    private void GetLackFoodPopUpMedaitor(int itemCount, VoidDelegate closeUIDel,
        CloseSacOpenMediatorType type, CButton source, int consumeTip)
    {
        TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(318);
        if (tipVo != null)
        {
            OpenPopUpMediatorTwo(tipVo.text.Replace("%s", itemCount.ToString()), delegate
            {
                if (closeUIDel != null)
                {
                    closeUIDel();
                }
                GetBaseMediator<SacrificeMediator>().Open();
                GetBaseMediator<SacrificeMediator>().mediatorType = type;
                GetBaseMediator<SacrificeMediator>().source = source;
            }, null, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(63), POPUP_FONT_SIZE, consumeTip);
        }
    }
    /// <summary>
    /// Coin shortage: same flow as the rice case, but reads tip config 314.
    /// </summary>
    private void GetLackCoinPopUpMedaitor(int itemCount, VoidDelegate closeUIDel,
        CloseSacOpenMediatorType type, CButton source, int consumeTip)
    {
        TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(314);
        if (tipVo != null)
        {
            OpenPopUpMediatorTwo(tipVo.text.Replace("%s", itemCount.ToString()), delegate
            {
                if (closeUIDel != null)
                {
                    closeUIDel();
                }
                GetBaseMediator<SacrificeMediator>().Open();
                GetBaseMediator<SacrificeMediator>().mediatorType = type;
                GetBaseMediator<SacrificeMediator>().source = source;
            }, null, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(63), POPUP_FONT_SIZE, consumeTip);
        }
    }
    /// <summary>
    /// Diamond shortage: reads tip config 315 and opens recharge on confirm; it takes the same
    /// parameters as the other shortage methods so it can be assigned to LackItemDelegate.
    /// </summary>
    private void GetLackGoldPopUpMedaitor(int itemCount, VoidDelegate closeUIDel,
        CloseSacOpenMediatorType type, CButton source, int consumeTip)
    {
        TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(315);
        if (tipVo != null)
        {
            OpenPopUpMediatorTwo(tipVo.text.Replace("%s", itemCount.ToString()), delegate
            {
                if (closeUIDel != null)
                {
                    closeUIDel();
                }
                //打开充值界面
                GetBaseMediator<RechargeMediator>().Open();
            }, null, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(63), POPUP_FONT_SIZE, consumeTip);
        }
    }
    /// <summary>
    /// Jade shortage: reads tip config 317 and opens FiefBuildingMediator on confirm.
    /// </summary>
    private void GetLackMarblePopUpMedaitor(int itemCount, VoidDelegate closeUIDel,
        CloseSacOpenMediatorType type, CButton source, int consumeTip)
    {
        TipsConfigVo tipVo = ConfigManager.Ins.Get<TipsConfigVo>(317);
        if (tipVo != null)
        {
            OpenPopUpMediatorTwo(tipVo.text.Replace("%s", itemCount.ToString()), delegate
            {
                if (closeUIDel != null)
                {
                    closeUIDel();
                }
                GetBaseMediator<FiefBuildingMediator>().Open();
            }, null, Language.GetTextByLanguageId(1), Language.GetTextByLanguageId(63), POPUP_FONT_SIZE, consumeTip);
        }
    }

    /// <summary>
    /// Returns null when there is no role, when the id is not one of the four resource ids, or when
    /// the role holds enough. For example, id 1000002 with count 500 and 300 coins gives the coin
    /// popup; with exactly 500 coins it gives null, because equal counts as enough.
    /// </summary>
    private LackItemDelegate GetLackItemDelegate(int itemId, int itemCount)
    {
        RoleMessageVo vo = RoleData.Ins.GetCurRole();
        if (vo == null)
        {
            return null;
        }

        LackItemDelegate lackItemDel = null;
        if (itemId == 1000001 && itemCount > vo.gold)
        {
            //钻石不足
            lackItemDel = GetLackGoldPopUpMedaitor;
        }
        else if (itemId == 1000002 && itemCount > vo.coin)
        {
            //金币不足
            lackItemDel = GetLackCoinPopUpMedaitor;
        }
        else if (itemId == 1000003 && itemCount > vo.food)
        {
            //米粮不足
            lackItemDel = GetLackFoodPopUpMedaitor;
        }
        else if (itemId == 1000004 && itemCount > vo.marble)
        {
            //玉石不足
            lackItemDel = GetLackMarblePopUpMedaitor;
        }
        return lackItemDel;
    }

    /// <summary>
    /// Three outcomes. With the mute flag off, a shortage opens its popup; otherwise, if
    /// checkConsumeState is set, a two-button confirmation opens and enoughDelegage runs on
    /// confirm. In every other case enoughDelegage runs at once. With the mute flag set, both
    /// popups are skipped and enoughDelegage runs even when the resource is short.
    /// </summary>
    public void CheckConsumeItemIsEnough(VoidDelegate enoughDelegage, int itemId, int itemCount,
        bool checkConsumeState = false, string content = "", string strTitle = "", VoidDelegate closeUIDel = null,
        CloseSacOpenMediatorType type = CloseSacOpenMediatorType.None, CButton source = null, int consumeTipId = 0,
        bool isCloseCurWin = true, VoidDelegate cancelDelegate = null)
    {

        LackItemDelegate lackItemDel = GetLackItemDelegate(itemId, itemCount);
        // On a shortage the enough callback is not called at all; only the shortage popup's
        // confirm action runs.
        if (lackItemDel != null && !LocalDataMgr.Ins.GetOtherConsumeMute())
        {
            lackItemDel(itemCount, closeUIDel, type, source, consumeTipId);
        }
        else if (checkConsumeState && !LocalDataMgr.Ins.GetOtherConsumeMute())
        {
            // enoughDelegage is wrapped in a lambda, so it runs only when the confirm button is
            // pressed.
            Ins.OpenPopUpMediatorTwo(content, delegate
            {
                enoughDelegage();
            }, cancelDelegate, Language.GetTextByLanguageId(1), strTitle, POPUP_FONT_SIZE, consumeTipId, isCloseCurWin);
        }
        else
        {
            enoughDelegage();
        }
    }

    /// <summary>
    /// No confirmation step; the consume tip id is 1 only for item 1000001 and 0 for all others.
    /// </summary>
    public void CheckConsumeItemIsEnough(VoidDelegate enoughDelegage, int itemId, int itemCount)
    {
        CheckConsumeItemIsEnough(enoughDelegage, itemId, itemCount, false, string.Empty, string.Empty, null,
            CloseSacOpenMediatorType.None, null, itemId == 1000001 ? 1 : 0);
    }
    public void CheckConsumeItemIsEnough(VoidDelegate enoughDelegage, int itemId, int itemCount,
        VoidDelegate closeUIDel, bool checkConsumeState = false, string content = "", string title = "",
        CloseSacOpenMediatorType type = CloseSacOpenMediatorType.None, CButton source = null)
    {
        // Same tip-id rule as the short overload, but forwards closeUIDel, the confirmation
        // options and the sacrifice type and source.
        CheckConsumeItemIsEnough(enoughDelegage, itemId, itemCount, checkConsumeState, content, title, closeUIDel, type, source, itemId == 1000001 ? 1 : 0);
    }
    /// <summary>
    /// 检测资源是否充足(上层已经拦截不足的界面了，此处队伍信息的资源判断处理可以自己处理)
    /// </summary>
    /// <param name="enoughDelegage">资源充足委托回调</param>
    /// <param name="itemId">资源ID</param>
    /// <param name="itemCount">资源数量</param>
    /// <param name="checkConsumeState">自动打开的是否拦截，PS:显示队伍信息不用拦截，不附带资源的不用该参数</param>
    /// <param name="content">自动打开的拦截弹窗内容,如果UI关闭了拦截，可以为null</param>
    ///  <param name="title">拦截弹窗标题，可选</param>
    public void CheckConsumeItemIsEnough(VoidDelegate enoughDelegage, int itemId, int itemCount, string content, string title,
        bool checkConsumeState = true, int consumeTipId = 1, bool isCloseCurWin = true, VoidDelegate cancelDelegate = null)
    {
        // Unlike the other overloads, confirmation defaults on and consumeTipId defaults to 1
        // whatever the item is.
        CheckConsumeItemIsEnough(enoughDelegage, itemId, itemCount, checkConsumeState, content, title, null, CloseSacOpenMediatorType.None, null, consumeTipId, isCloseCurWin, cancelDelegate);
    }

    public void OpenPopUpMediatorTwo(string content, VoidDelegate sureDelegate, string strTitle = "")
    {
        // The confirm label is language text 1, there is no cancel callback, and the current
        // window closes by default.
        OpenPopUpMediatorTwo(content, sureDelegate, null, Language.GetTextByLanguageId(1), strTitle,
        POPUP_FONT_SIZE, 0, true);
    }

    public void OpenPopUpMediatorTwo(string content, VoidDelegate sureDelegate, VoidDelegate cancelDelegate, string strSure, string strTitle = "", int fontSize = POPUP_FONT_SIZE, int consumeTipId = 0, bool isCloseCurWin = true)
    {
        PopUpVo vo = new PopUpVo();
        // isTwo marks the popup as two-button, with separate confirm and cancel callbacks.
        vo.isTwo = true;
        vo.content = content;
        vo.delegateSure = sureDelegate;
        vo.delegateCanel = cancelDelegate;
        vo.strSure = strSure;
        vo.strTitle = strTitle;
        vo.fontSize = fontSize;
        vo.consumeTipId = consumeTipId;
        vo.isCloseCurWin = isCloseCurWin;
        this.GetBaseMediator<PopUpMediator>().OpenPupUp(vo);
    }

    public void OpenSysPopUpMediatorOne(string content, VoidDelegate sureDelegate, string strSure)
    {
        // System popup variant with no title; it goes to SysPopUpMediator rather than
        // PopUpMediator.
        PopUpVo vo = new PopUpVo();
        vo.content = content;
        vo.delegateSure = sureDelegate;
        vo.strSure = strSure;
        vo.fontSize = POPUP_FONT_SIZE;

        this.GetBaseMediator<SysPopUpMediator>().OpenPupUp(vo);
    }


    public void OpenSysPopUpMediatorTwo(string content, VoidDelegate sureDelegate, VoidDelegate cancelDelegate, string strSure)
    {
        // Two-button system popup, again without a title.
        PopUpVo vo = new PopUpVo();
        vo.isTwo = true;
        vo.content = content;
        vo.delegateSure = sureDelegate;
        vo.delegateCanel = cancelDelegate;
        vo.strSure = strSure;
        vo.fontSize = POPUP_FONT_SIZE;
        this.GetBaseMediator<SysPopUpMediator>().OpenPupUp(vo);
    }

    //是否主界面 世界地图
    //    打开状态
    //排除 FgMediator MarqueeMediator MainMediator MenuMediator MilitaryExploitsMediator ResourcesMediator TipMediator FightingChangeMediator
    public bool IsTopWorldOrBuild()
    {
        // Returns false at once unless the world map or the building screen is open. Otherwise it
        // finds the open, non-excluded mediator with the largest depthOffset and returns true only
        // if that is the world map or the building. Offsets of 0 or less are never picked, and
        // ties keep the first one found. For example, world map at 10 and a bag window at 20 gives
        // false.
        if (!this.GetBaseMediator<WorldMapMediator>().IsOpen && !this.GetBaseMediator<BuildingMediator>().IsOpen) return false;

        int depth = 0;
        BaseMediator bmOpen = null;

        foreach (BaseMediator bm in dicBaseMediator.Values)
        {
            if (IsExpect(bm)) continue;
            if (bm.IsOpen && bm.depthOffset > depth)
            {
                depth = bm.depthOffset;
                bmOpen = bm;
            }
        }

        return bmOpen is WorldMapMediator || bmOpen is BuildingMediator;
    }
    /// <summary>
    /// The HUD and overlay types listed here are ignored when finding the top window.
    /// </summary>
    private bool IsExpect(BaseMediator bm)
    {
        if (bm is FgMediator || bm is ResourcesMediator || bm is MilitaryExploitsMediator || bm is MenuMediator || bm is MarqueeMediator || bm is MainMediator || bm is TipMediator || bm is FightingChangeMediator)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测系统是否开启
    /// </summary>
    /// <param name="m_showTip">不开启时是否显示tip</param>
    /// <returns></returns>
    public bool IsSystemOpen<T>(bool m_showTip = false) where T : BaseMediator
    {
        // False when there is no current role or T is not registered. Both thresholds start at 0,
        // so a registered type not listed below always counts as open. Guard checks both player
        // level and world level, Conquer only world level, and GrainPrinting leaves the message
        // empty.
        RoleMessageVo m_curRoleVO = RoleData.Ins.GetCurRole();
        if (m_curRoleVO == null)
        {
            return false;
        }

        #region 通用变量
        BaseMediator m_baseMediator = null;// 界面
        int m_curPlayerLevel_open = 0;  //页签显示等级
        int m_curWorldLevel_open = 0;  //世界等级
        string m_strMsg = string.Empty; // 提示
        #endregion

        if (dicBaseMediator.TryGetValue(typeof(T), out m_baseMediator))
        {
            if (m_baseMediator is EquipMediator)
            {
                m_curPlayerLevel_open = Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel;
                m_strMsg = Language.GetTextByLanguageId(723);
            }
            else if (m_baseMediator is GemMediator)
            {
                m_curPlayerLevel_open = Singleton<CurConfigManager>.Ins.GemOpenPlayerLevel;
                m_strMsg = Language.GetTextByLanguageId(724);
            }
            else if (m_baseMediator is StrategicsMediator)
            {
                m_curPlayerLevel_open = Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel;
                m_strMsg = Language.GetTextByLanguageId(725);
            }
            else if (m_baseMediator is GuardMediator)
            {
                // 按照世界等级开放
                m_curPlayerLevel_open = Singleton<CurConfigManager>.Ins.GuardOpenPlayerLevel;
                m_curWorldLevel_open = Singleton<CurConfigManager>.Ins.GuardOpenWorldLevel;
                m_strMsg = Language.GetTextByLanguageId(727);
            }
            else if (m_baseMediator is FiefBuildingMediator)
            {
                m_curPlayerLevel_open = Singleton<CurConfigManager>.Ins.FiefOpenPlayerLevel;
                m_strMsg = Language.GetTextByLanguageId(728);
            }
            else if (m_baseMediator is CountryWarMediator)
            {
                m_curPlayerLevel_open = CountryWarData.Ins.countryWarOpenPlayerLevel;
                m_strMsg = Language.GetTextByLanguageId(729);
            }
            else if (m_baseMediator is ConquerMediator)
            {
                // 按照世界等级开放
                m_curWorldLevel_open = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(CurConfig.QiYeQuQiShiJie);
                m_strMsg = Language.GetTextByLanguageId(730);
            }
            else if (m_baseMediator is GrainPrintingMediator)
            {
                m_curPlayerLevel_open = Singleton<CurConfigManager>.Ins.WenYinOpenPlayerLevel;
            }

            // Both levels must meet their thresholds: a level 30 role against a threshold of 35
            // gives false, and the tip is shown only when m_showTip is true.
            bool b = m_curRoleVO.level >= m_curPlayerLevel_open && m_curRoleVO.worldLevel >= m_curWorldLevel_open;
            if (!b && m_showTip)
            {
                OpenTipsMediator(m_strMsg);
            }
            return b;
        }
        return false;
    }

    /// <summary>
    /// 显示错误提示，注意body里面的内容要配置给策划显示的错误描述
    /// </summary>
    /// <param name="errorID"></param>
    internal void ShowErrorTips(int errorID)
    {
        // Nothing is shown when the error id has no config or its client text is null or empty.
        ErrorCodeConfigVo vo = ConfigManager.Ins.Get<ErrorCodeConfigVo>(errorID);
        if (vo != null && !string.IsNullOrEmpty(vo.client))
            OpenTipsMediator(vo.client);
    }

    internal void OpenTipsMediator(string str)
    {
        // The last argument is the lifetime, as the lifeTime overload shows; here it is 3 seconds.
        this.GetBaseMediator<TipMediator>().EnqueueSysText(str, true, 0.5f, 3.0f);
    }

    internal void OpenTipsMediator(int languageID)
    {
        // Same as the string overload, after looking up the text by language id.
        this.GetBaseMediator<TipMediator>().EnqueueSysText(Language.GetTextByLanguageId(languageID), true, 0.5f, 3.0f);
    }

    internal void OpenTipsMediator(string str, float lifeTime)
    {
        this.GetBaseMediator<TipMediator>().EnqueueSysText(str, true, 0.5f, lifeTime);
    }

    internal void OpenTipsMediator(string str, Vector2 vector2)
    {
        // Positioned variant: passes false and 0 where the other overloads pass true and 0.5, and
        // uses a 2 second lifetime.
        this.GetBaseMediator<TipMediator>().EnqueueSysText(str, vector2, false, 0f, 2.0f);
    }

    internal void OpenTipItemMediator(int itemId, int itemNum, float leftTime = 3, float intervalTime = 0.5f, float posX = 0f, float posY = -200f)
    {
        // Shows at (0, -200) by default; the other overload takes the position as a Vector2.
        this.GetBaseMediator<TipMediator>().EnqueueItem(itemId, itemNum, leftTime, new Vector2(posX, posY), intervalTime);
    }

    internal void OpenTipItemMediator(int itemId, int itemNum, Vector2 localPosition, float leftTime = 3, float intervalTime = 0.5f)
    {
        this.GetBaseMediator<TipMediator>().EnqueueItem(itemId, itemNum, leftTime, localPosition, intervalTime);
    }

    internal void OpenTipSpriteMediator(string spriteName, Vector2 localPosition, float leftTime = 1, float intervalTime = 0, float scale = 1)
    {
        // Queues a sprite at the given position with a scale, a lifetime of 1 and an interval of 0
        // by default.
        this.GetBaseMediator<TipMediator>().EnqueueSprite(spriteName, leftTime, localPosition, intervalTime, scale);
    }
}
