/*
 * Caches the world map's towns and governance affairs on the client, keyed by town id, and turns
 * server replies and pushes into that cache and into UI callbacks. Town messages pass through
 * UpdateTown or UpdateCityDataPushMsg, which merge each message into a TownVo, raise a single tip
 * when one of the player's own towns turns rebel, and then fire the capital delegate for the three
 * capital ids. Affair messages fill goveAffProgressInfosList and set each town's affairVo, and the
 * query methods read these to choose towns, event ids and the next automatic affair. Most queries
 * compare town camps with the current role's camp, so the role has to be loaded before they run.
 * Reset empties the cache and drops every subscriber.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/**
 ***  Description: 世界
**/

public class WorldData : BaseData
{
    #region 委托
    //更新都城数据时调用委托
    public Action<int> updateCapitalTownDelegate;
    //获取城池数据委托
    public Action<List<CityInfoMessageVo>> UpdateCityInfosDelegate;
    //城池推送数据委托
    public Action<List<TownMessageVo>> UpdateCityDataPushMsgDelegate;
    //更新准备就绪事件列表
    public Action UpdateGoveAffProgressInfoDelegate;
    //更新执行的治政
    public Action<ExecGAMessageVo> UpdateExecGADelegate;
    //更新自动执行治政
    public Action<GAExeFinishPushMsgMessageVo> UpdateGAExeFinishPushMsgDelegate;
    #endregion

    #region 变量
    //当前城市的详细信息
    public CityInfoMessageVo curCityInfoMessageVo;

    //当前封地Id
    public int curFiefTownId;

    //任务数量
    public int affairQueueNumber;
    //地图当前的类型，是拖动还是点击坐标
    public Vector2 curMapPos = new Vector2();
    public Vector2 targetMapPos = new Vector2();

    //当前治政vo(历史遗留的，在WorldMapMediator里有用到，如果有注意是否需要清空)
    public GoveAffProgressInfoMessageVo curAffPInfoMessageVo;
    //城池字典
    Dictionary<int, TownVo> dicWorldTownType_Vo = new Dictionary<int, TownVo>();

    //城池子集数据
    public List<CityInfoMessageVo> cityInfoList = new List<CityInfoMessageVo>();
    //开始正常刷新事件的时间
    public DateTime startNormalRefreshAffairTime = new DateTime();
    //重建城市数据
    public List<TownVo> rebuildingTownList = new List<TownVo>();

    //事件集合
    public List<GoveAffProgressInfoMessageVo> goveAffProgressInfosList = new List<GoveAffProgressInfoMessageVo>();
    //当前世界大地图的状态
    public WorldMapState curWorldMapState;
    //是否处于智能助理的链式执行中
    public bool isAutoState;

    //获取屏幕坐标临界点左值
    public Vector2 minVecCritical = new Vector2(640, 360);

    //获取屏幕坐标临界点右值
    public Vector2 maxVecCritical = new Vector2(3200, 2520);
    #endregion

    #region 模型

    /// <summary>
    /// Backing list for GetAllCountryWarTownVo, which clears and refills this one object on every
    /// call, so every caller gets the same list and an earlier result changes when the method runs
    /// again.
    /// </summary>
    private List<TownVo> countryWarList = new List<TownVo>();
    /// <summary>
    /// Used only by CSharpTimeToJavaTime, where the difference between these two epochs gives the
    /// millisecond gap between the file-time origin and the Unix epoch.
    /// </summary>
    private static readonly DateTime csharpEpoch = new DateTime(1601, 1, 1, 0, 0, 0, 0);
    private static readonly DateTime javaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
    /// <summary>
    /// The explicit Utc kind makes JavaTimeToCSharpTime treat server milliseconds as UTC, so its
    /// ToLocalTime call shifts the result into the device's time zone.
    /// </summary>
    private static readonly System.DateTime UTCBaseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    //随机数生成器
    private static readonly System.Random random = new System.Random();
    #endregion

    #region 管理
    /// <summary>
    /// Resolved through DataManager on every access instead of being cached here, so it always
    /// returns whatever instance the manager currently holds.
    /// </summary>
    public static WorldData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<WorldData>();
        }
    }
    #endregion

    #region 系统函数
    /// <summary>
    /// Setting the delegates to null drops all subscribers, so listeners must register again after
    /// a reset; fields not assigned here, such as countryWarList and the critical map bounds, keep
    /// their values.
    /// </summary>
    public override void Reset()
    {
        updateCapitalTownDelegate = null;
        UpdateCityInfosDelegate = null;
        UpdateCityDataPushMsgDelegate = null;
        UpdateGoveAffProgressInfoDelegate = null;
        UpdateExecGADelegate = null;
        UpdateGAExeFinishPushMsgDelegate = null;

        targetMapPos = new Vector2();
        curMapPos = new Vector2();
        dicWorldTownType_Vo.Clear();
        cityInfoList.Clear();
        rebuildingTownList.Clear();
        curCityInfoMessageVo = null;
        curFiefTownId = 0;
        affairQueueNumber = 0;
        goveAffProgressInfosList.Clear();
        curAffPInfoMessageVo = null;
        curWorldMapState = WorldMapState.NormalState;
        isAutoState = false;
    }
    /// <summary>
    /// 发送获取城池数据协议
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="isShowArrow">是否显示方向箭头</param>
    public void SendGetCityInfo(int cityId, bool isShowArrow = false)
    {
        GetCityInfoSendVo sendVo = new GetCityInfoSendVo();
        sendVo.cityId = cityId;
        // The placeholder only carries isShowArrow until the reply arrives; UpdateTownItemInfo
        // reads the flag back from it, so this send must come before that handler runs.
        if (curCityInfoMessageVo == null)
        {
            curCityInfoMessageVo = new CityInfoMessageVo();
        }
        curCityInfoMessageVo.isShowArrow = isShowArrow;
        NetManager.Ins.SendSocket(sendVo);
    }
    /// <summary>
    /// 发送获取城池子集数据协议
    /// </summary>
    public void SendGetCityInfos()
    {
        GetCityInfosSendVo sendVo = new GetCityInfosSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }
    /// <summary>
    /// 发送治政数据协议
    /// </summary>
    /// <param name="gaId">事件Id</param>
    /// <param name="cityId">领地Id</param>
    /// <param name="rewardNumber">刷新次数</param>
    public void SendExecGA(int gaId, int cityId, int rewardNumber = 0, bool isAuto = false)
    {
        ExecGASendVo sendVo = new ExecGASendVo();
        sendVo.gaId = gaId;
        sendVo.cityId = cityId;
        sendVo.rewardNumber = rewardNumber;
        sendVo.isAuto = isAuto;
        NetManager.Ins.SendSocket(sendVo);
    }

    public void UpdateTown(List<TownMessageVo> townList)
    {
        // One tip covers the whole batch however many towns turned rebel, because the flag is only
        // read after the loop.
        bool isShowTips = false;
        foreach (var town in townList)
        {
            UpdateTown(town);
            int myCamp = RoleData.Ins.GetCurRole().camp;
            // The state is judged from the incoming message itself, not from the merged TownVo
            // that UpdateTown just stored.
            RealState state = getCityRealState(myCamp, town);
            if (state == RealState.rebelState)
            {
                isShowTips = true;
            }
        }

        if (isShowTips)
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(196));
        }
        if (updateCapitalTownDelegate != null)
        {
            // These three ids are exactly what FindKindCityByCamp returns for camps 1, 2 and 3
            // (101010 + (camp - 1) * 100000), so every capital listener is refreshed after each
            // batch, whether or not the batch touched a capital.
            updateCapitalTownDelegate(101010);
            updateCapitalTownDelegate(201010);
            updateCapitalTownDelegate(301010);
        }
    }

    public TownVo UpdateTown(TownMessageVo townMessageVo)
    {
        if (townMessageVo == null)
        {
            // A null message leaves the cache untouched and yields null, so callers must check the
            // result.
            return null;
        }

        int townId = townMessageVo.cityid;

        // A known town keeps its TownVo object, so references held elsewhere stay valid; its
        // message is merged through UpdateData, or simply assigned when the TownVo has none yet.
        // An unknown id gets a new TownVo.
        if (dicWorldTownType_Vo.ContainsKey(townId))
        {
            if (dicWorldTownType_Vo[townId].messageVo != null)
            {
                dicWorldTownType_Vo[townId].messageVo.UpdateData(townMessageVo);
            }
            else
            {
                dicWorldTownType_Vo[townId].messageVo = townMessageVo;
            }
        }
        else
        {
            TownVo townVo = new TownVo(townId,townMessageVo);
            dicWorldTownType_Vo.Add(townId, townVo);
        }

        // UpdateInfo runs on both paths, new and existing, before the stored entry is returned.
        dicWorldTownType_Vo[townId].UpdateInfo();
        return dicWorldTownType_Vo[townId];
    }
    //标记此为上次点击地图显示信息的Vo
    /// <summary>
    /// 更新城市显示框
    /// </summary>
    /// <param name="message"></param>
    public void UpdateTownItemInfo(CityInfoMessageVo message)
    {
        // Requires curCityInfoMessageVo to be non-null, which SendGetCityInfo ensures; the arrow
        // flag is carried over because the server's message replaces the placeholder object.
        bool temp = curCityInfoMessageVo.isShowArrow;
        curCityInfoMessageVo = message;
        curCityInfoMessageVo.isShowArrow = temp;
        MediatorManager.Ins.GetBaseMediator<WorldTownInfoMediator>().Open();
    }
    /// <summary>
    /// 更新城池子集数据
    /// </summary>
    /// <param name="cityInfos"></param>
    public void UpdateCityInfos(List<CityInfoMessageVo> cityInfos)
    {
        // The caller's list is stored by reference, and subscribers receive that same object.
        cityInfoList = cityInfos;
        if (UpdateCityInfosDelegate != null)
        {
            UpdateCityInfosDelegate(cityInfos);
        }
    }
    /// <summary>
    /// 更新城池推送数据
    /// </summary>
    /// <param name="messageList"></param>
    public void UpdateCityDataPushMsg(List<TownMessageVo> messageList)
    {
        bool isShowTips = false;
        for (int i = 0; i < messageList.Count; i++)
        {
            if (messageList[i] == null)
            {
                // The first null entry ends the method: later entries, the rebel tip and both
                // delegates are skipped for that batch.
                return;
            }
            // The rebel check only runs when the message reports a status field, so pushes without
            // one can never raise the tip.
            if(messageList[i].ContainFieldInfo("status"))
            {
                int myCamp = RoleData.Ins.GetCurRole().camp;
                RealState state = getCityRealState(myCamp, messageList[i]);
                if (state == RealState.rebelState)
                {
                    isShowTips = true;
                }
            }

            int townId = messageList[i].cityid;
            // Unlike UpdateTown, this path does not call UpdateInfo on the TownVo after merging.
            if (dicWorldTownType_Vo.ContainsKey(townId))
            {
                dicWorldTownType_Vo[townId].messageVo.UpdateData(messageList[i]);
            }
            else
            {
                TownVo townVo = new TownVo(townId,messageList[i]);
                dicWorldTownType_Vo.Add(townId, townVo);
            }
        }
        if (isShowTips)
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(196));
        }
        if (UpdateCityDataPushMsgDelegate != null)
        {
            UpdateCityDataPushMsgDelegate(messageList);
        }
        if (updateCapitalTownDelegate != null)
        {
            updateCapitalTownDelegate(101010);
            updateCapitalTownDelegate(201010);
            updateCapitalTownDelegate(301010);
        }
    }
    /// <summary>
    /// 断路的提示
    /// </summary>
    public void ShowCutRoadEffect()
    {
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().ShowCutRoad();
    }
    /// <summary>
    /// 更新治政执行
    /// </summary>
    /// <param name="messageVo"></param>
    public void UpdateExecGA(ExecGAMessageVo messageVo)
    {
        if (messageVo == null)
        {
            return;
        }
        //当前治政事件为自动执行
        if (messageVo.proInfo.isAuto)
        {
            // For an automatic affair the chain flag turns on and the assistant bubble shows tip
            // 105 with "%s" replaced by the event name; a text of "Running %s" and an event named
            // "Harvest" become "Running Harvest". A missing tip or event config only skips the
            // bubble.
            isAutoState = true;
            //更新智能助手气泡
            TipsConfigVo tipConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(105);
            if (tipConfigVo != null)
            {
                EventConfigVo eventConfigVo = ConfigManager.Ins.Get<EventConfigVo>(messageVo.proInfo.gaId);
                if (eventConfigVo != null)
                {
                    string str = tipConfigVo.text.Replace("%s", eventConfigVo.name);
                    AssistantBubbleData.Ins.UpdateBubble(str, false);
                }
            }
        }
        // The city must already be cached, because the dictionary indexer throws
        // KeyNotFoundException for an unknown id; isStart set to true makes GetAutoAffairVo pass
        // over this town afterwards.
        goveAffProgressInfosList.Add(messageVo.proInfo);
        //更新城市的事件信息
        dicWorldTownType_Vo[messageVo.proInfo.cityId].affairVo = messageVo.proInfo;
        // Here the counter grows by one per executed affair, while UpdateGetGoveAffProgress resets
        // it to the full list length.
        affairQueueNumber++;
        dicWorldTownType_Vo[messageVo.proInfo.cityId].affairVo.isStart = true;
        if (UpdateExecGADelegate != null)
        {
            UpdateExecGADelegate(messageVo);
        }
    }
    /// <summary>
    /// 更新治政领取进度
    /// </summary>
    /// <param name="progressInfosList"></param>
    public void UpdateGetGoveAffProgress(List<GoveAffProgressInfoMessageVo> progressInfosList)
    {

        // The incoming list is stored by reference and the counter becomes its length, so three
        // progress entries give affairQueueNumber 3.
        goveAffProgressInfosList = progressInfosList;
        affairQueueNumber = goveAffProgressInfosList.Count;
        foreach (var objVo in progressInfosList)
        {
            if (objVo.isAuto)
            {
                // This only ever switches the chain flag on; a list with no automatic affair
                // leaves an earlier true in place.
                isAutoState = true;
            }
            //更新城市的事件信息
            if (dicWorldTownType_Vo.ContainsKey(objVo.cityId))
            {
                // Affairs for towns not yet cached stay in the list but are attached to no TownVo.
                dicWorldTownType_Vo[objVo.cityId].affairVo = objVo;
                dicWorldTownType_Vo[objVo.cityId].affairVo.isStart = true;
            }
        }

        if (UpdateGoveAffProgressInfoDelegate != null)
        {
            UpdateGoveAffProgressInfoDelegate();
        }
    }
    /// <summary>
    /// 更新治政执行完毕
    /// </summary>
    /// <param name="messageVo"></param>
    public void UpdateGAExeFinishPushMsg(GAExeFinishPushMsgMessageVo messageVo)
    {
        //更新资源
        ResourceData.Ins.UpdateResource(messageVo.resource);
        //不管从手动还是自动状态下，都将智能助手链式调用状态修改为false
        if (messageVo.isAutoState)
        {
            // The chain flag clears only when the message says so; in either case the map mediator
            // is then asked to continue with StairAutoAffair, after resources are updated.
            isAutoState = false;
        }
        //任务显示只做四大任务，所以，此处需要区别四大任务，如果不是四大任务则不用判断从一个任务到下一个任务
        //如果是则需要判断
        MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().StairAutoAffair();
    }
    public TownVo GetTown(int townID)
    {
        if (dicWorldTownType_Vo.ContainsKey(townID))
            return dicWorldTownType_Vo[townID];

        // A miss is logged and returns null, whereas GetTownVo returns null without logging.
        LogUtil.Log_sl("GetWorld Error : " + townID);
        return null;
    }
    /// <summary>
    /// 取得城市结束时间
    /// </summary>
    /// <param name="endTime"></param>
    /// <returns></returns>
    public int GetDeltaTime(DateTime endTime)
    {
        // Remaining whole seconds until endTime by the server clock, or 0 once it is reached or
        // passed; an end 90.7 seconds ahead gives 90 because the cast truncates.
        DateTime curTime = Game.Ins.serverTime;
        DateTime dtSrv = System.Convert.ToDateTime(endTime);
        TimeSpan originTspan = new TimeSpan(curTime.Ticks);
        TimeSpan destTspan = new TimeSpan(dtSrv.Ticks);

        if (destTspan.TotalSeconds > originTspan.TotalSeconds)
        {
            TimeSpan deltaTime = originTspan.Subtract(destTspan).Duration();
            int iRemind = (int)deltaTime.TotalSeconds;
            if (iRemind < 0)
            {
                return 0;
            }
            return iRemind;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// JAVA传送过来的相差毫秒转成C#本地时间  1970年1月1日 到现在的差，再加上JAVA传送的差值就可以转换了
    /// </summary>
    /// <param name="javaTime"></param>
    /// <returns></returns>
    public DateTime JavaTimeToCSharpTime(long javaTime)
    {
        // javaTime is milliseconds since the Unix epoch; multiplying by TicksPerMillisecond
        // (10000) turns it into ticks, so 1500 becomes the epoch plus 1.5 seconds, then converted
        // to local time.
        return UTCBaseTime.Add(new TimeSpan(javaTime * TimeSpan.TicksPerMillisecond)).ToLocalTime();
    }
    
    /// <summary>
    /// 本地时间转成Java的差值毫秒
    /// </summary>
    /// <param name="csharpTime"></param>
    /// <returns></returns>
    public long CSharpTimeToJavaTime(DateTime csharpTime)
    {
        // File time counts 100-nanosecond intervals, so dividing by 10000 gives milliseconds; this
        // value is the epoch gap in milliseconds, and subtracting it from the input's file time in
        // milliseconds leaves milliseconds since the Unix epoch. ToFileTime converts the input to
        // UTC first.
        long javaTime = (javaEpoch.ToFileTimeUtc() - csharpEpoch.ToFileTimeUtc()) / 10000L;

        return csharpTime.ToFileTime() / 10000L - javaTime;
    }
    /// <summary>
    /// 取得开始时间
    /// </summary>
    /// <param name="startTime"></param>
    /// <returns></returns>
    public int GetDeltaTimeStart(DateTime startTime)
    {
        // Elapsed whole seconds since startTime by the server clock, or 0 while the start is still
        // ahead; a start 45.2 seconds ago gives 45.
        DateTime dtSrv = startTime;
        DateTime curTime = Game.Ins.serverTime;
        TimeSpan originTspan = new TimeSpan(dtSrv.Ticks);
        TimeSpan destTspan = new TimeSpan(curTime.Ticks);

        if (destTspan.TotalSeconds > originTspan.TotalSeconds)
        {
            TimeSpan deltaTime = originTspan.Subtract(destTspan).Duration();
            int iRemind = (int)deltaTime.TotalSeconds;
            if (iRemind < 0)
            {
                return 0;
            }
            return iRemind;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 返回事件ID
    /// </summary>
    /// <returns></returns>
    public List<int> FindAffairId()
    {
        // The random draw picks which event type2 values are offered this time; the loops below
        // then keep only events of those types that fit the role's level bucket.
        List<int> randomType2 = RandomAffairID();
        List<int> findEveryForEvents = new List<int>();

        //倍数
        CurConfigConfigVo cvv = ConfigManager.Ins.Get<CurConfigConfigVo>(2603);
        // The role level is divided by config 2603's parameter and rounded up; level 25 with a
        // parameter of "10" gives 2.5, so bucket 3.
        double coefMultiple = (RoleData.Ins.GetCurRole().level) / double.Parse(cvv.parameter);
        int level = (int)Math.Ceiling(coefMultiple);
        List<EventConfigVo> listEvents = ConfigManager.Ins.GetList<EventConfigVo>();
        if (listEvents != null)
        {
            for (int i = 0; i < listEvents.Count; i++)
            {
                for (int j = 0; j < randomType2.Count; j++)
                {
                    if (randomType2[j] == listEvents[i].type2)
                    {
                        // An id is added once per matching type entry and level entry, so a type2
                        // drawn twice adds its events twice.
                        for (int k = 0; k < listEvents[i].level_cvList.Count; k++)
                        {
                            if (listEvents[i].level_cvList[k] == level)
                            {
                                findEveryForEvents.Add(listEvents[i].id); 
                            }
                        }
                    }
                }

            }
        }
        //去重，已经在准备就绪状态的事件去掉
        for (int m = 0; m < goveAffProgressInfosList.Count; m++)
        {
            for (int n = 0; n < findEveryForEvents.Count; n++)
            {
                // Events already present in goveAffProgressInfosList are dropped from the offer.
                if (goveAffProgressInfosList[m].gaId == findEveryForEvents[n])
                {
                    findEveryForEvents.RemoveAt(n);
                }
            }
        }
        return findEveryForEvents;
    }

    /// <summary>
    /// 返回各种小类型事件的ID
    /// </summary>
    /// <param name="littleType"></param>
    /// <returns></returns>
    public int FindAffairEventID(LittleType littleType)
    {
        // The loop never breaks, so the last matching event in config order wins, and 0 comes back
        // when none matches.
        int littleTypeID = 0;
        CurConfigConfigVo cvv = ConfigManager.Ins.Get<CurConfigConfigVo>(2603);
        double coefMultiple = (RoleData.Ins.GetCurRole().level) / double.Parse(cvv.parameter);
        int level = (int)Math.Ceiling(coefMultiple);
        List<EventConfigVo> listEvents = ConfigManager.Ins.GetList<EventConfigVo>();
        if (listEvents != null)
        {
            for (int i = 0; i < listEvents.Count; i++)
            {
                if (littleType == LittleType.CallWorker)
                {
                    // Only CallWorker also needs the event's level_cv to equal the same level
                    // bucket that FindAffairId computes; every other small type matches on type2
                    // alone.
                    if (listEvents[i].type2 == (int)littleType && GameUtil.IntParse(listEvents[i].level_cv) == level)
                    {
                        littleTypeID = listEvents[i].id;
                    }
                }
                else
                {
                    if (listEvents[i].type2 == (int)littleType)
                    {
                        littleTypeID = listEvents[i].id;
                    }
                }

            }
        }
        return littleTypeID;
    }

    /// <summary>
    /// 随机治政类型
    /// </summary>
    /// <returns></returns>
    private List<int> RandomAffairID()
    {
        List<int> randomType2 = new List<int>();
        // With the country war open only random group 101 is rolled; otherwise every group except
        // 101 is considered.
        bool isExistCountryWar = CountryWarMgr.Ins.IsCountryOpen();
        //检测国战是否开启
        if (isExistCountryWar)
        {
            //10：储备粮紧缺；20：免税；30：暴乱；40：建造；50：招募
            EventRandomConfigVo eventRandomConfigVo = ConfigManager.Ins.Get<EventRandomConfigVo>(101);
            if (eventRandomConfigVo != null)
            {
                // Random_id and probability are parallel semicolon lists: entry i of probability
                // is the chance for entry i of Random_id, and the probability list sets the loop
                // length.
                string[] str1 = eventRandomConfigVo.Random_id.Split(';');
                string[] str2 = eventRandomConfigVo.probability.Split(';');
                for (int i = 0; i < str2.Length; i++)
                {
                    // Each entry is rolled independently, so none, some or all of the group's
                    // types can be added.
                    bool nResult = RandomSelectAll(GameUtil.IntParse(str2[i]));
                    if (nResult == true)
                    {
                        randomType2.Add(GameUtil.IntParse(str1[i]));
                    }
                }
            }
        }
        else
        {
            //**(1:乱民作乱;2:商队路过;3：世道不稳;4:粮食短缺)
            List<EventRandomConfigVo> listEventRandomConfigs = ConfigManager.Ins.GetList<EventRandomConfigVo>();

            // Config 2612 holds the food ratio threshold that lets group 100 take part in the
            // draw.
            CurConfigConfigVo grainShortCvv = ConfigManager.Ins.Get<CurConfigConfigVo>(2612);

            for (int i = 0; i < listEventRandomConfigs.Count; i++)
            {
                //排除国战的3种类型
                if (listEventRandomConfigs[i].id != 101)
                {
                    //N选M
                    if (GameUtil.IntParse(listEventRandomConfigs[i].Random_type) == 1)
                    {
                        //乱民作乱
                        if (listEventRandomConfigs[i].id == 100)
                        {
                            //征召，乱民随机分母不加6，修改为如果当前粮食小于粮食仓库上限的一定比例时加入随机,屯田不再加入随机
                            if (RoleData.Ins.GetCurRole() != null)
                            {
                                // A zero grain capacity is logged and skips group 100 instead of
                                // dividing by zero.
                                if (RoleData.Ins.GetCurRole().grain_capacity != 0)
                                {
                                    // Food 300 against capacity 1000 is a ratio of 0.3; with a
                                    // parameter of "0.5" group 100 is rolled, with "0.2" it is
                                    // skipped entirely.
                                    if ((float)RoleData.Ins.GetCurRole().food / (float)RoleData.Ins.GetCurRole().grain_capacity < float.Parse(grainShortCvv.parameter))
                                    {
                                        string[] str1 = listEventRandomConfigs[i].Random_id.Split(';');
                                        string[] str2 = listEventRandomConfigs[i].probability.Split(';');
                                        for (int j = 0; j < str2.Length; j++)
                                        {
                                            bool nResult = RandomSelectAll(GameUtil.IntParse(str2[j]));
                                            if (nResult == true)
                                            {
                                                randomType2.Add(GameUtil.IntParse(str1[j]));
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    LogUtil.Log_chq("分母不能为0");
                                }

                            }
                        }
                        //其它2种类型，即商队过路，世道不稳
                        else
                        {
                            // The other Random_type 1 groups are rolled on every call, with no
                            // food condition.
                            string[] str1 = listEventRandomConfigs[i].Random_id.Split(';');
                            string[] str2 = listEventRandomConfigs[i].probability.Split(';');
                            for (int j = 0; j < str2.Length; j++)
                            {
                                bool nResult = RandomSelectAll(GameUtil.IntParse(str2[j]));
                                if (nResult == true)
                                {
                                    randomType2.Add(GameUtil.IntParse(str1[j]));
                                }
                            }
                        }

                    }
                    //N选1
                    else if (GameUtil.IntParse(listEventRandomConfigs[i].Random_type) == 2)
                    {
                        string[] str1 = listEventRandomConfigs[i].Random_id.Split(';');
                        string[] str2 = listEventRandomConfigs[i].probability.Split(';');
                        List<int> arrTempTypes = new List<int>();
                        List<int> arrTempIDs = new List<int>();
                        for (int j = 0; j < str2.Length; j++)
                        {
                            arrTempTypes.Add(GameUtil.IntParse(str1[j]));
                            arrTempIDs.Add(GameUtil.IntParse(str2[j]));
                        }
                        // At most one type per group is added; the picked index selects from the
                        // type list built in the same order as the probabilities.
                        int index = RandomSelectOne(arrTempIDs);
                        if (index != -1)
                        {
                            randomType2.Add(arrTempTypes[index]);
                        }
                        else
                        {
                            LogUtil.Log_chq("N选1下标找不到");
                        }
                    }
                }
            }
        }
        return randomType2;
    }

    /// <summary>
    /// N选M
    /// </summary>
    /// <param name="prob"></param>
    /// <returns></returns>
    private bool RandomSelectAll(int prob)
    {
        System.Random rdm = random;
        // Next(1, 100) yields 1 to 99, so a prob of 30 passes when the draw is 1 to 29, a prob of
        // 100 always passes and a prob of 0 or 1 never does.
        int ranPro = rdm.Next(1, 100);
        if (prob > ranPro)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// N选1，返回为-1的时候随机数为0
    /// </summary>
    /// <param name="probArray"></param>
    /// <returns></returns>
    private int RandomSelectOne(List<int> probArray)
    {
        int resultIndex = -1;
        System.Random rdm = random;
        // The first entry whose value is at least the draw wins, so values act as cumulative
        // thresholds when listed in rising order: with [20, 50, 100] a draw of 35 picks index 1. A
        // last value of 99 or more always yields a pick, otherwise -1 is possible.
        int ranPro = rdm.Next(1, 100);
        int count = probArray.Count;
        for (int i = 0; i < count; i++)
        {
            if (ranPro <= probArray[i])
            {
                return i;
            }
        }
        return resultIndex;
    }

    /// <summary>
    /// 查找调配城池的格式townID
    /// </summary>
    /// <returns></returns>
    public List<int> FindAllocationTowns()
    {

        List<int> townsID = new List<int>();
        // Own-camp towns of towntap 2, 3 and 4 are gathered in that order, with no status filter.
        for (int townTap = 2; townTap <= 4; townTap++)
        {
            List<int> towns = GetMyTampTownByTap(townTap);
            for (int j = 0; j < towns.Count; j++)
            {
                townsID.Add(towns[j]);
            }
        }
        //去重，已经在准备就绪状态的事件去掉
        for (int m = 0; m < goveAffProgressInfosList.Count; m++)
        {
            for (int n = 0; n < townsID.Count; n++)
            {
                // Towns that already have an entry in goveAffProgressInfosList are dropped.
                if (goveAffProgressInfosList[m].cityId == townsID[n])
                {
                    townsID.RemoveAt(n);
                }
            }
        }
        return townsID;
    }
    /// <summary>
    /// 获取我的所有城池
    /// </summary>
    /// <returns></returns>
    public List<int> GetMyTampTown()
    {
        List<int> towns = new List<int>();
        foreach (var town in dicWorldTownType_Vo.Values)
        {
            // Status 4 is the value getCityRealState maps to the rebel states, so the player's
            // rebel towns are excluded.
            if (RoleData.Ins.GetCurRole().camp == town.messageVo.camp && town.messageVo.status != 4)
            {
                towns.Add(town.messageVo.cityid);
            }
        }
        return towns;
    }
    /// <summary>
    /// 获得领地切换城池的列表(除去都城和被攻占的地方)
    /// </summary>
    /// <returns></returns>
    public List<int> GetArmyTownList()
    {
        List<int> towns = new List<int>();
        int state = AllianceData.Ins.curAlliance_Vo.state;
        int camp = RoleData.Ins.GetCurRole().camp;
        //加入个人，只显示非己方阵营非城池
        if (state == 0)
        {
            foreach (var town in dicWorldTownType_Vo.Values)
            {
                if (camp != town.messageVo.camp && town.messageVo.status != 4)
                {
                    towns.Add(town.messageVo.cityid);
                }
            }
        }
        else
        {
            //有加入同盟
            foreach (var town in dicWorldTownType_Vo.Values)
            {
                // This compares alliance membership, not camps: with allianceCamps [1, 2] and my
                // camp 1, towns of camp 3 are listed and towns of camp 2 are not. If my camp is
                // outside the list, towns of listed camps are shown instead.
                if (CheckCampInAllianceCamps(camp) != CheckCampInAllianceCamps(town.messageVo.camp) && town.messageVo.status != 4)
                {
                    towns.Add(town.messageVo.cityid);
                }
            }
        }
        return towns;
    }
    /// <summary>
    /// 检测是否在阵营列表中
    /// </summary>
    /// <param name="camp"></param>
    /// <returns></returns>
    private bool CheckCampInAllianceCamps(int camp)
    {
        // Plain linear scan of the alliance's camp list, stopping at the first match; an empty
        // list gives false.
        bool isExist = false;
        List<int> campList = AllianceData.Ins.curAlliance_Vo.allianceCamps;
        for (int i = 0; i < campList.Count; i++)
        {
            int campTemp = campList[i];
            if (campTemp == camp)
            {
                isExist = true;
                break;
            }
        }

        return isExist;
    }
    /// <summary>
    /// 根据城池等级获取对应我方城池列表
    /// </summary>
    /// <param name="townTap"></param>
    /// <returns></returns>
    public List<int> GetMyTampTownByTap(int townTap)
    {
        List<int> towns = new List<int>();
        foreach (var town in dicWorldTownType_Vo.Values)
        {
            // No status filter here, unlike GetMyTampTown, so own towns of this tap are returned
            // even in rebel status.
            if (RoleData.Ins.GetCurRole().camp == town.messageVo.camp && town.messageVo.towntap == townTap)
            {
                towns.Add(town.messageVo.cityid);
            }
        }
        return towns;
    }
    public List<int> GetTownListByCamp(int camp)
    {
        List<int> towns = new List<int>();
        foreach (var town in dicWorldTownType_Vo.Values)
        {
            // Same filter as GetMyTampTown but for any camp passed in, so rebel-status towns are
            // left out.
            if (camp == town.messageVo.camp && town.messageVo.status != 4)
            {
                towns.Add(town.messageVo.cityid);
            }
        }
        return towns;
    }
    /// <summary>
    /// 取得所有的城池TownVo对象
    /// </summary>
    /// <returns></returns>
    public List<TownVo> GetTownVoList()
    {
        // A new list is built from the dictionary values, so later adds to the cache do not change
        // it, though the TownVo objects themselves are shared.
        List<TownVo> towns = new List<TownVo>();
        foreach (var town in dicWorldTownType_Vo.Values)
        {
            towns.Add(town);
        }
        return towns;
    }
    /// <summary>
    /// 根据CITY ID取得TownVo对象
    /// </summary>
    /// <param name="cityId"></param>
    /// <returns></returns>
    public TownVo GetTownVo(int cityId)
    {
        if (dicWorldTownType_Vo.ContainsKey(cityId))
        {
            return dicWorldTownType_Vo[cityId];
        }
        return null;
    }
    /// <summary>
    /// 取得本地化地图位置，如果不用判断战斗ID，就不用封地ID，对应地图移动用
    /// </summary>
    /// <param name="isJudgeBattleID"></param>
    /// <returns></returns>
    public int LocalMapPos(bool isJudgeBattleID = false)
    {
        int tempBattleId = 0;
        // Either value of isJudgeBattleID yields the same result: the current fief town when one
        // is set, otherwise the capital of the role's camp.
        if (isJudgeBattleID)
        {
            if (curFiefTownId != 0)
            {
                tempBattleId = curFiefTownId;
            }
            else
            {
                tempBattleId = FindKindCityByCamp();
            }
        }
        else
        {
            //有下面三种情况，都城、被攻击城池、领地城池
            if (curFiefTownId != 0)
            {
                tempBattleId = curFiefTownId;
            }
            else
            {
                tempBattleId = FindKindCityByCamp();
            }
        }
        return tempBattleId;
    }
    /// <summary>
    /// 根据角色数据取得城池地图ID
    /// </summary>
    /// <returns></returns>
    public int FindKindCityByCamp()
    {
        int cityID = 0;
        if (RoleData.Ins.GetCurRole() != null)
        {
            if (RoleData.Ins.GetCurRole().camp >= 1 && RoleData.Ins.GetCurRole().camp <= 3)
            {
                // Camp 1 gives 101010, camp 2 gives 201010 and camp 3 gives 301010.
                cityID = 101010 + (RoleData.Ins.GetCurRole().camp - 1) * 100000;
            }
            //找不到，提示错误
            if (cityID == 0)
            {
                LogUtil.Log_chq("找不到都城城池ID");
            }
        }
        // Returns 0 without logging when there is no role, and 0 with a log entry when the camp is
        // outside 1 to 3.
        return cityID;
    }
    /// <summary>
    /// 获得城池状态
    /// </summary>
    /// <param name="myCamp"></param>
    /// <param name="city"></param>
    /// <returns></returns>
    public RealState getCityRealState(int myCamp, TownMessageVo city)
    {
        // Statuses 2, 3 and 7 are resolved by whether my camp owns the town, attacks it, or
        // neither; statuses 1, 5 and 6 ignore camps, and 4 only checks ownership.
        switch (city.status)
        {
            case 1:
                return RealState.peaceState;
            case 2:
                if (city.camp == myCamp)
                {
                    return RealState.defineState;
                }
                else if (city.atkCamp == myCamp)
                {
                    return RealState.attackState;
                }
                return RealState.otherAttackState;
            case 3:
                if (city.camp == myCamp)
                {
                    return RealState.nationDefineState;
                }
                else if (city.atkCamp == myCamp)
                {
                    return RealState.nationAttackState;
                }
                return RealState.otherNationAttackState;
            case 4:
                if (city.camp == myCamp)
                {
                    // An own town in status 4 is the only rebelState case, which drives the rebel
                    // tip, the attack task list and HadMyCampRebel.
                    return RealState.rebelState;
                }
                else
                    return RealState.rebelOtherState;
            case 5:
                return RealState.bothBattle;
            case 6:
                return RealState.buildingState;
            case 7:
                if (city.camp == myCamp)
                {
                    return RealState.nationDefineState;
                }
                else if (city.atkCamp == myCamp)
                {
                    // In status 7 an attacking camp gets strike, and a camp with no part in it
                    // sees the town as peaceful.
                    return RealState.strike;
                }
                return RealState.peaceState;
            default:
                LogUtil.Log_chq("不存在的城池状态，状态=" + city.cityid + ":" + city.status);
                // Unknown statuses are logged with the town id and treated as peaceful so callers
                // always receive a state.
                return RealState.peaceState;

        }

    }
    /// <summary>
    /// 取得排序后的进攻罪名城池
    /// </summary>
    /// <returns></returns>
    public List<TownVo> GetAtkTaskTownVoListBySort()
    {
        List<TownVo> townList = new List<TownVo>();
        List<TownVo> totalTownList = GetTownVoList();
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole != null)
        {
            for (int i = 0; i < totalTownList.Count; i++)
            {
                // The three capitals never appear in the task lists.
                if (totalTownList[i].townId == 201010 || totalTownList[i].townId == 301010 || totalTownList[i].townId == 101010)
                {
                    continue;
                }
                RealState state = getCityRealState(curRole.camp, totalTownList[i].messageVo);
                // Towns my camp attacks in a national war, my own rebel towns and strike targets
                // all count as attack tasks.
                if (state == RealState.nationAttackState || state == RealState.rebelState || state == RealState.strike)
                {
                    townList.Add(totalTownList[i]);
                }
            }

            // SortUtil sorts the list in place before it is returned; without a role the list
            // stays empty.
            SortUtil.SortAtkTask(townList);
        }
        return townList;
    }
    /// <summary>
    /// 取得排序后的防守罪名城池
    /// </summary>
    /// <returns></returns>
    public List<TownVo> GetDefTaskTownVoListBySort()
    {
        List<TownVo> townList = new List<TownVo>();
        List<TownVo> totalTownList = GetTownVoList();
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole != null)
        {
            for (int i = 0; i < totalTownList.Count; i++)
            {
                if (totalTownList[i].townId == 201010 || totalTownList[i].townId == 301010 || totalTownList[i].townId == 101010)
                {
                    continue;
                }
                RealState state = getCityRealState(curRole.camp, totalTownList[i].messageVo);
                // Only own towns defending in a national war count as defence tasks.
                if (state == RealState.nationDefineState)
                {
                    townList.Add(totalTownList[i]);
                }
            }

            SortUtil.SortDefTask(townList);
        }
        return townList;
    }
    /// <summary>
    /// 取得排序后的周边城池
    /// </summary>
    /// <returns></returns>
    public List<TownVo> GetSideTaskTownVoListBySort()
    {
        List<TownVo> townList = new List<TownVo>();
        List<TownVo> totalTownList = GetTownVoList();
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole != null)
        {
            for (int i = 0; i < totalTownList.Count; i++)
            {
                if (totalTownList[i].townId == 201010 || totalTownList[i].townId == 301010 || totalTownList[i].townId == 101010)
                {
                    continue;
                }
                // Only my own border towns seed the search; the town itself is listed when it is
                // in defineState, and its neighbours are examined either way.
                if (totalTownList[i].messageVo.border == true && curRole.camp == totalTownList[i].messageVo.camp)
                {
                    RealState state = getCityRealState(curRole.camp, totalTownList[i].messageVo);
                    if (state == RealState.defineState)
                    {
                        townList.Add(totalTownList[i]);
                    }
                    TownConfigVo cvvConfig = ConfigManager.Ins.Get<TownConfigVo>(totalTownList[i].townId);
                    if (cvvConfig != null)
                    {
                        // side_town is a semicolon list of neighbouring town ids, each looked up
                        // in the cache and skipped when missing.
                        string[] sideTownList = cvvConfig.side_town.Split(';');
                        for (int k = 0; k < sideTownList.Length; k++)
                        {
                            int sideTownID = GameUtil.IntParse(sideTownList[k]);
                            if (sideTownID == 201010 || sideTownID == 301010 || sideTownID == 101010)
                            {
                                continue;
                            }
                            TownVo tempTownVo = GetTown(sideTownID);
                            if (tempTownVo != null && tempTownVo.messageVo != null)
                            {
                                AllianceVo allianceVo = AllianceData.Ins.curAlliance_Vo;
                                // Without an alliance object no neighbour is added at all.
                                if (allianceVo != null)
                                {
                                    List<int> listCamps = allianceVo.allianceCamps;
                                    // Neighbours held by a camp in the same alliance as mine are
                                    // skipped; with allianceCamps [1, 2] and my camp 1, a camp 2
                                    // neighbour is ignored and a camp 3 neighbour is checked.
                                    if (listCamps != null && listCamps.Contains(curRole.camp) && listCamps.Contains(tempTownVo.messageVo.camp))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (tempTownVo.messageVo.camp != curRole.camp)
                                        {
                                            RealState stateTemp = getCityRealState(curRole.camp, tempTownVo.messageVo);
                                            // A foreign neighbour is offered when it is peaceful
                                            // or already under my attack, and added only once even
                                            // when it borders several of my towns.
                                            if (stateTemp == RealState.peaceState || stateTemp == RealState.attackState)
                                            {
                                                if (!townList.Contains(tempTownVo))
                                                {
                                                    townList.Add(tempTownVo);
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        // This sort runs even when there is no role, in which case the list is empty.
        SortUtil.SortAtkTask(townList);
        return townList;
    }
    /// <summary>
    /// 获取未被占领的城池ID，取军队所在城池是否是1星及1星以上
    /// </summary>
    public int GetArmyStarCityID()
    {
        // Walks the candidates in GetArmyTownList order and returns the first with star 1 or more,
        // or 0 when none qualifies.
        List<int> townsID = GetArmyTownList();
        for (int i = 0; i < townsID.Count; i++)
        {
            TownVo city = GetTown(townsID[i]);
            if (city != null && city.messageVo != null && city.messageVo.star >= 1)
            {
                return city.townId;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取所有在国战的城池
    /// </summary>
    /// <returns></returns>
    public List<TownVo> GetAllCountryWarTownVo()
    {
        countryWarList.Clear();
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole == null)
        {
            return countryWarList;
        }
        RealState realState = RealState.peaceState;
        foreach (var town in dicWorldTownType_Vo.Values)
        {
            if (town.messageVo != null)
            {
                // Only towns with a message are judged; status 5 is the only one that maps to
                // bothBattle.
                realState = getCityRealState(curRole.camp, town.messageVo);
                if (realState == RealState.bothBattle)
                {
                    countryWarList.Add(town);
                }
            }
        }

        return countryWarList;
    }
    /// <summary>
    /// 优先找有任务城市方便自动导航,着急执行的任务,
    ///  消减：     2
    ///  提升：     3
    /// </summary>
    /// <returns></returns>
    public int FindAffairsCityID()
    {
        // A town whose affair has type2 2 wins at once; the first type2 3 town is kept as a
        // fallback. With A at type 3 and B at type 2, B is returned; with only A, A; with neither,
        // 0.
        int cityID = 0;
        List<int> towns = GetMyTampTown();
        //优先级为：消减，提升
        for (int i = 0; i < towns.Count; i++)
        {
            TownVo townVo = GetTown(towns[i]);
            if (townVo != null && townVo.affairVo != null)
            {
                EventConfigVo eventVo = ConfigManager.Ins.Get<EventConfigVo>(townVo.affairVo.gaId);
                if (eventVo != null)
                {
                    int type2 = eventVo.type2;
                    //消减优先级最高
                    if (type2 == 2)
                    {
                        cityID = townVo.townId;
                        break;
                    }
                    else if (type2 == 3)
                    {
                        if (cityID == 0)
                        {
                            cityID = townVo.townId;
                        }
                    }
                }
            }
        }
        return cityID;
    }

    /// <summary>
    /// 获取州名
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public string GetStateNameByID(int state)
    {
        string stateName = string.Empty;
        // States 1 to 13 map to language ids 197 to 209; anything else logs an error and returns
        // an empty string.
        if (state <= 13 && state >= 1)
        {
            stateName = Language.GetTextByLanguageId(196 + state);
        }
        else
        {
            LogUtil.LogError_sys("没有该州名字类型", false);
        }
        return stateName;
    }

    /// <summary>
    /// 智能助手任务每次执行返回VO值
    /// </summary>
    /// <returns></returns>
    public GoveAffProgressInfoMessageVo GetAutoAffairVo()
    {
        //计算任务队列中执行的Vo
        //从地图中计算需要执行的那个Vo
        List<int> towns = GetMyTampTown();
        // Returns the first own town whose affair is present, not yet started, and whose type2 is
        // enabled in dicOpenAffairType; a type missing from that dictionary counts as disabled,
        // and null means nothing to run.
        for (int i = 0; i < towns.Count; i++)
        {
            TownVo townVo = GetTown(towns[i]);
            if (townVo != null && townVo.affairVo != null)
            {
                //判断当前是否在执行
                if (!townVo.affairVo.isStart)
                {
                    //判断该自动执行的是否有权力
                    EventConfigVo eventVo = ConfigManager.Ins.Get<EventConfigVo>(townVo.affairVo.gaId);
                    if (eventVo != null && PrivilegeAssistantData.Ins.dicOpenAffairType.ContainsKey(eventVo.type2) && PrivilegeAssistantData.Ins.dicOpenAffairType[eventVo.type2])
                    {
                        return townVo.affairVo;
                    }
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Returns the map offset that brings pos into view: minVecCritical (640, 360) and
    /// maxVecCritical (3200, 2520) split pos into edge, corner and middle regions, where an axis
    /// outside the bounds is pinned to 0 or to min minus max (-2560 across, -2160 up), and an axis
    /// inside centres pos.
    /// </summary>
    public Vector2 ControlViewCenter(Vector2 pos)
    {
        Vector2 resultVec;
        resultVec = new Vector2();
        // This local hides the field and reads it through Ins; in the centring branches it cancels
        // out, since curMapPos.x + (640 - (curMapPos.x + pos.x)) is simply 640 - pos.x.
        Vector2 curMapPos = Ins.curMapPos;
        float tempX = 0;
        float tempY = 0;
        float targetPosX = 0;
        float targetPosY = 0;
        //保护四个象限
        if (pos.x <= minVecCritical.x && pos.y <= minVecCritical.y)
        {
            // Bottom-left corner keeps the map at its origin.
            resultVec = new Vector2(0, 0);
        }
        else if (pos.x > minVecCritical.x && pos.x <= maxVecCritical.x && pos.y <= minVecCritical.y)
        {
            // Low edge: pos (2000, 200) gives x 640 - 2000 = -1360 with y pinned to 0.
            tempX = minVecCritical.x - (curMapPos + pos).x;
            targetPosX = curMapPos.x + tempX;
            targetPosY = 0;
            resultVec = new Vector2(targetPosX, targetPosY);
        }
        else if (pos.x > maxVecCritical.x && pos.y <= minVecCritical.y)
        {
            // Lower-right corner pins x to 640 - 3200 = -2560 and y to 0.
            targetPosX = minVecCritical.x - maxVecCritical.x;
            targetPosY = 0;
            resultVec = new Vector2(targetPosX, 0);
        }
        else if (pos.x >= maxVecCritical.x && pos.y > minVecCritical.y && pos.y <= maxVecCritical.y)
        {
            // Right edge: pos (3500, 1000) gives x -2560 and y 360 - 1000 = -640.
            tempY = minVecCritical.y - (curMapPos + pos).y;
            targetPosX = minVecCritical.x - maxVecCritical.x;
            targetPosY = curMapPos.y + tempY;
            resultVec = new Vector2(targetPosX, targetPosY);
        }
        else if (pos.x >= maxVecCritical.x && pos.y > maxVecCritical.y)
        {
            // Upper-right corner gives (-2560, -2160), the furthest offset on both axes.
            targetPosX = minVecCritical.x - maxVecCritical.x;
            targetPosY = minVecCritical.y - maxVecCritical.y;
            resultVec = new Vector2(targetPosX, targetPosY);
        }
        else if (pos.x >= minVecCritical.x && pos.x < maxVecCritical.x && pos.y >= maxVecCritical.y)
        {
            // Top edge centres x and pins y to -2160; pos (2000, 2600) gives (-1360, -2160).
            tempX = minVecCritical.x - (curMapPos + pos).x;
            targetPosX = curMapPos.x + tempX;
            targetPosY = minVecCritical.y - maxVecCritical.y;
            resultVec = new Vector2(targetPosX, targetPosY);
        }
        else if (pos.x < minVecCritical.x && pos.y >= maxVecCritical.y)
        {
            // Upper-left corner pins x to 0 and y to -2160.
            targetPosX = 0;
            targetPosY = minVecCritical.y - maxVecCritical.y;
            resultVec = new Vector2(targetPosX, targetPosY);
        }
        else if (pos.x <= minVecCritical.x && pos.y > minVecCritical.y && pos.y < maxVecCritical.y)
        {
            // Left edge pins x to 0 and centres y; pos (300, 1000) gives (0, -640).
            tempY = minVecCritical.y - (curMapPos + pos).y;
            targetPosX = 0;
            targetPosY = curMapPos.y + tempY;
            resultVec = new Vector2(targetPosX, targetPosY);
        }
        else
        {
            #region 保护城池在可视中心
            // Middle region centres both axes: pos (1000, 800) gives x -360 and y 360 - 800 = -440
            // before the shift below.
            tempX = minVecCritical.x - (curMapPos + pos).x;
            tempY = minVecCritical.y - (curMapPos + pos).y;
            targetPosX = curMapPos.x + tempX;
            targetPosY = curMapPos.y + tempY;
            // The extra 120 moves the view down, then y is clamped to -2160; pos (1000, 800) ends
            // at -560, and pos (1000, 2500) would reach -2260 and is clamped to -2160.
            targetPosY = targetPosY - 120;
            if (targetPosY < minVecCritical.y - maxVecCritical.y)
            {
                targetPosY = minVecCritical.y - maxVecCritical.y;
            }
            resultVec = new Vector2(targetPosX, targetPosY);
            #endregion
        }
        return resultVec;
    }

    /// <summary>
    /// 获取是否存在反乱城池
    /// </summary>
    /// <returns></returns>
    public bool HadMyCampRebel()
    {
        List<TownVo> totalTownList = GetTownVoList();
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole != null)
        {
            for (int i = 0; i < totalTownList.Count; i++)
            {
                if (totalTownList[i].townId == 201010 || totalTownList[i].townId == 301010 || totalTownList[i].townId == 101010)
                {
                    continue;
                }
                // Returns true at the first non-capital town in rebelState for my camp, and false
                // when there is no role or no such town.
                RealState state = getCityRealState(curRole.camp, totalTownList[i].messageVo);
                if (state == RealState.rebelState)
                {
                    return true;
                }

            }
        }
        return false;
    }
    #endregion
}
