/*
 * Keeps the client's building state keyed by building id. Init seeds an empty entry for each
 * configured building, and server messages fill the entries through UpdateBuilding. UpdateBuilding
 * raises updateBuildingDelegate for the changed building and for each building whose config lists
 * it in dicBuildingId_Level, and raises buildingLevelUpDelegate when the level rose. Update counts
 * down construction time every frame, and the Send methods wrap requests for NetManager. The event
 * queries combine buildEventInfo counters, each building's current event config and WorldData time
 * offsets; buildEventInfo must be set through UpdateBuildEventGlobalParas before the counter
 * queries run.
 */
using NullSpace;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingData : BaseData
{
    /// <summary>
	/// 建筑更新事件代理
	/// </summary>
	public Action<int> updateBuildingDelegate;

	/// <summary>
	/// 建筑升级事件代理
	/// </summary>
	public Action<int> buildingLevelUpDelegate;

    /// <summary>
    /// 产出数据
    /// </summary>
    public BuildEventInfo buildEventInfo;

    #region data
    /// <summary>
    /// id_建筑数据
    /// </summary>
    Dictionary<int, BuildingVo> dicBuildingId_Vo = new Dictionary<int, BuildingVo>();

    #endregion

    public BuildingData()
    {

    }
    /// <summary>
    /// 单例
    /// </summary>
    public static BuildingData Ins
    {
        get
        {
            // Nothing is cached here; each access asks DataManager for the registered instance.
            return DataManager.Ins.GetBaseData<BuildingData>();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        // Each building in config gets an entry with no message yet, so GetBuilding finds it
        // before any server data arrives.
        List<BuildingConfigVo> list = ConfigManager.Ins.GetList<BuildingConfigVo>();
        foreach (BuildingConfigVo vo in list)
        {
            // AddBuilding leaves an existing entry untouched, so config ids that repeat collapse
            // to one building.
            AddBuilding(vo.id);
        }
    }

    /// <summary>
    /// 释放 此模块使用的资源
    /// </summary>
    public override void Reset()
    {
        // The delegates are cleared with the data, so any subscriber that added itself with +=
        // must subscribe again after a reset.
        this.dicBuildingId_Vo.Clear();
        updateBuildingDelegate = null;
        buildingLevelUpDelegate = null;
    }

    /// <summary>
    /// 逻辑更新
    /// </summary>
    /// <param name="deltaTime">较上次调用 间隔时间 单位/秒</param>
    public override void Update(float deltaTime)
    {
        // The loop runs over a snapshot list, not the live dictionary.
        List<BuildingVo> list = GetBuildingList();
        foreach (BuildingVo vo in list)
        {
            switch (vo.state)
            {
                case EBuildingUIState.building:
                case EBuildingUIState.upgrading:
                    // While the guide is unfinished and asks for a pause, this building's timer is
                    // frozen; continue moves on to the next building.
                    if (!GuideMgr.Ins.IsGuideComplete() && GuideMgr.Ins.NeedBuildingUpgradePause())
                        continue;
                    // Only the remaining time is lowered here, clamped at zero below; vo.state is
                    // not changed by this method.
                    vo.messageVo.finishConstructRemainTime -= deltaTime;
                    if (vo.messageVo.finishConstructRemainTime < 0)
                    {
                        vo.messageVo.finishConstructRemainTime = 0;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the existing entry for the id, or a new one created with a null message.
    /// </summary>
    BuildingVo AddBuilding(int buildingId)
    {
        if (!dicBuildingId_Vo.ContainsKey(buildingId))
        {
            BuildingVo vo = new BuildingVo(buildingId, null);
            dicBuildingId_Vo.Add(buildingId, vo);
        }

        return dicBuildingId_Vo[buildingId];
    }

    public void UpdateBuilding(List<BuildingMessageVo> buildingList)
    {
        foreach (BuildingMessageVo messageVo in buildingList)
        {
            UpdateBuilding(messageVo);
        }
    }

    /// <summary>
    ///  更新数据
    /// </summary>
    /// <param name="buildingMessageVo"></param>
    public BuildingVo UpdateBuilding(BuildingMessageVo buildingMessageVo)
    {
        // A null message changes nothing and returns null.
        if (buildingMessageVo == null)
            return null;

        int buildingId =buildingMessageVo.buildingid;
        // 校验是否升级完成
        int curLevel = 0;
        // The level is read before merging so the level-up check below can compare old and new;
        // for an unknown id GetBuilding logs and the old level stays 0.
        BuildingVo curBuildingVo = GetBuilding(buildingId);
        if (curBuildingVo != null)
        {
            curLevel = curBuildingVo.level;
        }

        // 更新数据
        if (dicBuildingId_Vo.ContainsKey(buildingId))
        {
            // An entry seeded by Init has no message yet and simply takes the incoming object;
            // otherwise the stored message is updated from it with UpdateData.
            if (dicBuildingId_Vo[buildingId].messageVo != null)
                dicBuildingId_Vo[buildingId].messageVo.UpdateData(buildingMessageVo);
            else
                dicBuildingId_Vo[buildingId].messageVo = buildingMessageVo;
        }
        else
        {
            BuildingVo vo = new BuildingVo(buildingId, buildingMessageVo);
            dicBuildingId_Vo.Add(buildingId, vo);
        }

        // 准备其他系统数据
        dicBuildingId_Vo[buildingId].UpdateInfo();
                
        // The update event fires before the level-up event.
        if (updateBuildingDelegate != null)
        { updateBuildingDelegate(buildingId); }

        int newLevel = 0;
        BuildingVo newBuildingVo = GetBuilding(buildingId);
        if (newBuildingVo != null)
        {
            newLevel = newBuildingVo.level;
        }

        // Example: old level 2 and new level 3 fire buildingLevelUpDelegate; an unchanged level
        // fires only the update event.
        if (newLevel > curLevel && buildingLevelUpDelegate != null)
        { buildingLevelUpDelegate(buildingId); }

        //遍历更新其他链接建筑
        foreach (BuildingVo buiVo in dicBuildingId_Vo.Values)
        {
            // Buildings whose config keys include the changed id are rebuilt and notified too; if
            // the changed building lists itself, it is notified twice.
            if (buiVo.configVo.dicBuildingId_Level.ContainsKey(buildingId))
            {
                buiVo.UpdateInfo();
                if (updateBuildingDelegate != null)
                {
                    updateBuildingDelegate(buiVo.id);
                }
            }
        }
        return dicBuildingId_Vo[buildingId];
    }

    public BuildingVo GetBuilding(int buildingId)
    {
        if (dicBuildingId_Vo.ContainsKey(buildingId))
        {
            return dicBuildingId_Vo[buildingId];
        }

        // A missing id is logged and gives null, so callers must check the result.
        LogUtil.Log_sl("GetBuilding Error : " + buildingId);
        return null;
    }

    public List<BuildingVo> GetBuildingList()
    {
        // A fresh list is returned, so callers can loop over it even if the dictionary changes
        // meanwhile.
        List<BuildingVo> voList = new List<BuildingVo>();
        foreach (BuildingVo vo in dicBuildingId_Vo.Values)
        {
            voList.Add(vo);
        }

        return voList;
    }

    /// <summary>
    /// 获取当前正在建造的建筑数量
    /// </summary>
    /// <returns></returns>
    public int GetCurBuildCount()
    {
        // Counts the buildings in the building or upgrading state, the same states whose timers
        // Update counts down.
        int buildCount = 0;
        List<BuildingVo> list = GetBuildingList();
        foreach (BuildingVo vo in list)
        {
            switch (vo.state)
            {
                case EBuildingUIState.building:
                case EBuildingUIState.upgrading:
                    buildCount++;
                    break;
                default:
                    break;
            }
        }
        return buildCount;
    }

    public void SendBuildingConstruction(int buildingId)
    {
        BuildingConstructionSendVo vo = new BuildingConstructionSendVo();
        vo.buildingId = buildingId;

        NetManager.Ins.SendSocket(vo);
    }

    public void SendBuildingUpgrade(int buildingId)
    {
        BuildingUpgradeSendVo vo = new BuildingUpgradeSendVo();
        vo.buildingId = buildingId;

        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 直接完工 或者 直接提升
    /// </summary>
    /// <param name="buildingId"></param>
    public void SendBuildingConstructSpeedUp(int buildingId,int speedUpType)
    {
        // speedUpType is passed through unchanged; its meaning is not checked here.
        BuildingConstructSpeedUpSendVo vo = new BuildingConstructSpeedUpSendVo();
        vo.buildingId = buildingId;
        vo.speedUpType = speedUpType;
        
        NetManager.Ins.SendSocket(vo);
    }

    public void SendCancelConstruction(int buildingId)
    {
        CancelConstructionSendVo vo = new CancelConstructionSendVo();
        vo.buildingId = buildingId;

        NetManager.Ins.SendSocket(vo);
    }

	/// <summary>
	/// 送收获提示的请求
	/// </summary>
	/// <param name="buildingId"></param>
	public void SendHarvestProducts(int buildingId)
	{
		HarvestProductsSendVo vo = new HarvestProductsSendVo();
		vo.buildId = buildingId;
			
		NetManager.Ins.SendSocket(vo);	
	}

    public void SendCancelBuildEvent(int buildingId)
    {
        CancelBuildEventSendVo vo = new CancelBuildEventSendVo();
        vo.buildId = buildingId;
        NetManager.Ins.SendSocket(vo);
    }

    public void SendExtBuild(int buildingId)
    {
        ExtBuildSendVo vo = new ExtBuildSendVo();
        vo.buildingId = buildingId;
        NetManager.Ins.SendSocket(vo);
    }

    public int GetCurSilverCapacity()
    {
        // Capacity is the configured base, plus the money warehouse's level bonus, plus the bonus
        // of its current extension technology. Example: base 1000, level bonus 500 and extLevel 2
        // reading technologyList[1] with value1 "200" give 1700.
        int capacity = Singleton<CurConfigManager>.Ins.SilverCapacity;
        BuildingVo vo = BuildingData.Ins.GetBuilding((int)EBuildingType.warehouse_money);
        if (vo != null)
        {
            BuildingWarehouseConfigVo buildingWarehouseConfigVo = ConfigManager.Ins.Get<BuildingWarehouseConfigVo>(vo.level);
            if (buildingWarehouseConfigVo != null)
            {
                capacity += buildingWarehouseConfigVo.silver_capacity;
            }
            // An extLevel of 0, or one above the technology list length, adds no technology bonus.
            if (vo.extLevel >= 1 && vo.extLevel <= vo.configVo.technologyList.Count)
            {
                int buildTechnologyId = vo.configVo.technologyList[vo.extLevel - 1];
                BuildingTechnologyConfigVo buildingTechnologyConfigVo = ConfigManager.Ins.Get<BuildingTechnologyConfigVo>(buildTechnologyId);
                if (buildingTechnologyConfigVo != null)
                {
                    capacity += GameUtil.IntParse(buildingTechnologyConfigVo.value1);
                }
            }   
        }
        return capacity;
    }

    public bool IsPubBuilt()
    {
        BuildingVo pubVo = BuildingData.Ins.GetBuilding((int)EBuildingType.pub);
        // The pub counts as built only at level 1 or more and only once RecruitMediator reports
        // isInit.
        if (pubVo != null && pubVo.level > 0 && MediatorManager.Ins.GetBaseMediator<RecruitMediator>().isInit)
        {
            return true;
        }
        return false;
    }

    public bool IsShowBuildingEventEffect(BuildingVo buildingVo)
    {
        // First case, the done effect: it shows while the event is disposed and GetDeltaTime to
        // eventDisposeTime plus eventdonetime is still positive.
        if(buildingVo != null && buildingVo.messageVo != null && buildingVo.buildEventConfigVo != null)
        {
            string effectBeginName = Ins.GetBuildingEventDoneEffect(buildingVo);
            if (!string.IsNullOrEmpty(effectBeginName) && buildingVo.messageVo.isEventDispose && buildingVo.buildEventConfigVo.eventdonetime > 0)
            {
                int deltaTime = WorldData.Ins.GetDeltaTime(buildingVo.messageVo.eventDisposeTime.AddSeconds(buildingVo.buildEventConfigVo.eventdonetime));
                if (deltaTime > 0)
                {
                    return true;
                }
            }
        }

        // Second case, the begin effect: it shows while GetDeltaTime to triggerEventTime plus the
        // event's eventtime is positive.
        string effectEventName = Ins.GetBuildingEventBeginEffect(buildingVo);
        if (!string.IsNullOrEmpty(effectEventName))
        {
            int deltaTime = WorldData.Ins.GetDeltaTime(buildingVo.messageVo.triggerEventTime.AddSeconds(buildingVo.buildEventConfigVo.eventtime));
            if (deltaTime > 0)
            {
                return true;
            }
        }

        //建筑产出状态
        if (buildingVo != null && buildingVo.messageVo != null && IsBuildingContainBuildEvent(buildingVo.id))
        {
            // Third case: the building holds an unexpired, undisposed event with a nonzero id.
            return true;
        }

        return false;
    }

    public bool IsShowBuildingDoneEventEffect(BuildingVo buildingVo)
    {
        // Only the done-effect window is checked here; no done time (eventdonetime 0) means no
        // effect.
        if(buildingVo != null && buildingVo.messageVo != null && buildingVo.buildEventConfigVo != null)
        {
            if (buildingVo.messageVo.isEventDispose && buildingVo.buildEventConfigVo.eventdonetime > 0)
            {
                int deltaTime = WorldData.Ins.GetDeltaTime(buildingVo.messageVo.eventDisposeTime.AddSeconds(buildingVo.buildEventConfigVo.eventdonetime));
                return deltaTime > 0;
            }
        }

        return false;
    }

    public void UpdateBuildEventGlobalParas(BuildEventInfo message)
    {
        // A null message keeps the previous info.
        if (message == null)
        {
            return;
        }

        buildEventInfo = message;
    }

    public int GetRefreshCost(int times)
    {
        int Level = 0;
        int Value = 0;

        // The config value is a list of "level|value" pairs separated by ';'. Pairs without
        // exactly two parts are skipped, and Convert.ToInt32 throws on text that is not a number.
        string value = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue((int)ECurConfigKey.freshcostvalue);
        string[] array = value.Split(';');
        List<KeyValuePair<int, int>> lst = new List<KeyValuePair<int, int>>();
        for (int i = 0; i < array.Length; i++)
        {
            string[] array2 = array[i].Split('|');
            if (array2.Length == 2)
            {
                Level = Convert.ToInt32(array2[0]);
                Value = Convert.ToInt32(array2[1]);
                KeyValuePair<int, int> kv = new KeyValuePair<int, int>(Level, Value);
                lst.Add(kv);
            }
        }

        // The walk assumes ascending keys and returns the value of the last key below times when
        // the next key is above it. Example: "1|10;3|20;5|40" with times 4 passes 1, moves to 3,
        // sees 5 > 4 and returns 20.
        int index = 0;
        while(index < lst.Count)
        {
            if(lst[index].Key == times)
            {
                return lst[0].Value;
            }
            else if(index < lst.Count)
            {
                if (lst[index].Key < times)
                {
                    index++;
                    if (index < lst.Count)
                    {
                        if (lst[index].Key > times)
                        {
                            return lst[index - 1].Value;
                        }
                    }
                }
                else
                {
                    break;
                }
            }

            if(index < lst.Count && lst[index].Key == times)
            {
                return lst[index].Value;
            }
        }

        // Outside the listed range the ends apply. With the example above, times 0 stops at the
        // first key and returns 10, and times 6 runs past the end and returns 40.
        if(lst[0].Key >= times)
        {
            return lst[0].Value;
        }
        else if (lst[lst.Count - 1].Key <= times)
        {
            return lst[lst.Count - 1].Value;
        }

        return 0;
    }
    
    public int GetCurRefreshNum()
    {
        // Gives the ordinal of the next manual refresh, so 0 refreshes done gives 1.
        return buildEventInfo.manualRefreshEventCount + 1;
    }

    public int LeftRefreshCount()
    {
        int MaxmanualRefreshEventCount = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue((int)ECurConfigKey.everydayfreshtime);
        // The daily maximum comes from config and is reduced by refreshEventCount; the result is
        // negative if the count is above the maximum.
        return MaxmanualRefreshEventCount - buildEventInfo.refreshEventCount;
    }

    public bool IsReachMaxFinishEventCount()
    {
        int maxEventNumber = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue((int)ECurConfigKey.finisheventmax);
        return buildEventInfo.disposeEventCount >= maxEventNumber;
    }

    //1.每日可刷新次数完 2.每日事件数量已达上限
    public bool CantRefresh()
    {
        // Refreshing is blocked when either the daily refreshes are used up or the finished-event
        // cap is reached.
        return LeftRefreshCount() <= 0 || IsReachMaxFinishEventCount();
    }

    public bool IsFinishAllBuildingEvent()
    {
        // Returns false at the first building holding an unexpired event with a nonzero id that is
        // not yet disposed; buildings without a message or event config are ignored.
        foreach(KeyValuePair<int, BuildingVo> item in dicBuildingId_Vo)
        {
            if(item.Value != null && item.Value.messageVo != null && item.Value.buildEventConfigVo != null)
            {
                int leftTime = WorldData.Ins.GetDeltaTime(item.Value.messageVo.triggerEventTime.AddSeconds(item.Value.buildEventConfigVo.eventtime));
                if (leftTime > 0)
                {
                    if (!item.Value.messageVo.isEventDispose && item.Value.messageVo.eventId != 0)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    //建筑是否有产出
    public bool IsBuildingContainBuildEvent(int buildId)
    {
        // Every entry is scanned, but only the one whose id matches is tested, using the same
        // live-event test as IsFinishAllBuildingEvent.
        foreach (KeyValuePair<int, BuildingVo> item in dicBuildingId_Vo)
        {
            if (item.Value != null && 
                item.Value.id == buildId &&
                item.Value.messageVo != null && 
                item.Value.buildEventConfigVo != null)
            {
                int leftTime = WorldData.Ins.GetDeltaTime(item.Value.messageVo.triggerEventTime.AddSeconds(item.Value.buildEventConfigVo.eventtime));
                if (leftTime > 0)
                {
                    if (item.Value.messageVo.eventId != 0 && !item.Value.messageVo.isEventDispose)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public bool IsAllBuildingContainEvent()
    {
        // A building counts only if some event config names it and it has a message. Such a
        // building fails the check if it has no current event config, or if its current event's
        // time is already up.
        List<BuildEventConfigVo> allEvents = ConfigManager.Ins.GetList<BuildEventConfigVo>();
        foreach (KeyValuePair<int, BuildingVo> buildItem in dicBuildingId_Vo)
        {
            foreach(BuildEventConfigVo eventItem in allEvents)
            {
                if (eventItem.buildid == buildItem.Value.id && buildItem.Value != null && buildItem.Value.messageVo != null)
                {
                    if(buildItem.Value.buildEventConfigVo == null)
                    {
                        return false;
                    }

                    if (buildItem.Value.buildEventConfigVo != null)
                    {
                        int deltaTime = WorldData.Ins.GetDeltaTime(buildItem.Value.messageVo.triggerEventTime.AddSeconds(buildItem.Value.buildEventConfigVo.eventtime));
                        if (deltaTime <= 0)
                        {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    // 所有已拥有事件的建筑
    public List<BuildingVo> GetBuildingContainBuildEventList()
    {
        List<BuildingVo> lst = new List<BuildingVo>();
        foreach (KeyValuePair<int, BuildingVo> item in dicBuildingId_Vo)
        {
            if (item.Value != null && item.Value.messageVo != null && item.Value.buildEventConfigVo != null)
            {
                int leftTime = WorldData.Ins.GetDeltaTime(item.Value.messageVo.triggerEventTime.AddSeconds(item.Value.buildEventConfigVo.eventtime));
                if (leftTime > 0)
                {
                    if (item.Value.messageVo.eventId != 0 && !item.Value.messageVo.isEventDispose)
                    {
                        lst.Add(item.Value);
                    }
                }
            }
        }

        return lst;
    }

    /// <summary>
    /// 获得队伍强化装备概率
    /// </summary>
    /// <returns></returns>
    public float GetEquipReinforcementProbability()
    {
        // Only disposed events with a nonzero id are collected first.
        float probability = 0;
        List<BuildingVo> Effective = new List<BuildingVo>();
        foreach (KeyValuePair<int, BuildingVo> item in dicBuildingId_Vo)
        {
            if (item.Value != null && item.Value.messageVo != null && item.Value.buildEventConfigVo != null)
            {
                //有产出事件并且结束
                if (item.Value.messageVo.eventId != 0 && item.Value.messageVo.isEventDispose)
                {
                    Effective.Add(item.Value);                    
                }
            }
        }
        // Of those, only building id 15 adds anything: the eventnumber of its current event,
        // parsed as a float and summed.
        foreach (BuildingVo buildingVo in Effective)
        {
            //如果是装备车间
            if (buildingVo.id == 15 && buildingVo.messageVo!=null)
            {
                BuildEventConfigVo buildEventConfigVo = ConfigManager.Ins.Get<BuildEventConfigVo>(buildingVo.messageVo.eventId);
                probability += GameUtil.FloatParse(buildEventConfigVo.eventnumber);
            }
        }
        return probability;

    }

    /// <summary>
    /// 建筑产出loading图标
    /// </summary>

    public string GetBuildingIconInEvent(BuildingVo buildingVo)
    {
        // Returns the buildpic of the event config whose id equals the building's eventId, or an
        // empty string if there is no match or the building has no current event config.
        string icon = string.Empty;
        if (buildingVo == null)
            return icon;

        List<BuildEventConfigVo> events = ConfigManager.Ins.GetList<BuildEventConfigVo>();
        foreach (BuildEventConfigVo item in events)
        {
            if (buildingVo.buildEventConfigVo != null && 
                buildingVo.messageVo != null && 
                item.id == buildingVo.messageVo.eventId)
            {
                return item.buildpic;
            }
        }
        return icon;
    }

    public string GetBuildingEventBeginEffect(BuildingVo buildingVo)
    {
        string effect = string.Empty;
        if (buildingVo == null)
            return effect;

        // The begin effect name comes from the building's current event config; without one the
        // result is an empty string.
        if (buildingVo.buildEventConfigVo != null)
        {
            return buildingVo.buildEventConfigVo.begineffect;
        }

        return effect;
    }

    public string GetBuildingEventDoneEffect(BuildingVo buildingVo)
    {
        string effect = string.Empty;
        if (buildingVo == null)
            return effect;

        if (buildingVo.buildEventConfigVo != null)
        {
            return buildingVo.buildEventConfigVo.doneeffect;
        }

        return effect;
    }

    public BuildEventConfigVo GetBuildEventConfig(BuildingMessageVo buildingMessage)
    {
        BuildEventConfigVo buildEventConfig = null;
        if (buildingMessage != null)
        {
            // A null message gives null; otherwise the lookup uses the message's eventId.
            buildEventConfig = ConfigManager.Ins.Get<BuildEventConfigVo>(buildingMessage.eventId);
        }

        return buildEventConfig;
    }

    public void SendRefreshNow()
    {
        // The refresh request carries no fields.
        RefreshBuildEventReq vo = new RefreshBuildEventReq();
        NetManager.Ins.SendSocket(vo);
    }

    public void SetDoneEventEffectPosition(string effectName, Transform go)
    {
        // Each known done-effect name maps to a fixed local offset; any other name resets the
        // offset to zero.
        Vector3 po = Vector3.zero;
        if (effectName == "neiwu_zhengzhengrishang")
        {
            po = new Vector3(19.7f, 3.73f, -10.0f);
        }
        else if (effectName == "neiwu_wugufengdeng")
        {
            po = new Vector3(-12f, 0f, 0f); 
        }
        else if (effectName == "neiwu_duanzaojingxiu")
        {
            po = new Vector3(0f, 32f, 0f);
        }

        // Only the first child is moved, and nothing happens if the transform has no children.
        if (go.transform.childCount > 0)
        {
            go.transform.GetChild(0).transform.localPosition = po;
        }
    }

    public void SetBeginEventEffectPosition(string effectName, Transform go)
    {
        // Same mapping scheme as SetDoneEventEffectPosition, for begin-effect names; unknown names
        // reset to zero.
        Vector3 po = Vector3.zero;
        if (effectName == "neiwu_yizhanweihu")
        {
            po = new Vector3(9.80f, -17.7f, 0f);
        }
        else if (effectName == "neiwu_jiuguanjiufen")
        {
            po = new Vector3(0f, 34.19f, 0f);
        }
        else if (effectName == "neiwu_junjiyanjiu")
        {
            po = new Vector3(7.55f, 9.42f, 0f);
        }
        else if (effectName == "neiwu_shichangshihuo")
        {
            po = new Vector3(-4.16f, 0f, 0f);
        }
        else if (effectName == "neiwu_hanzailiehen")
        {
            po = new Vector3(-27f, -20f, 0f);
        }

        if (go.transform.childCount > 0)
        {
            go.transform.GetChild(0).transform.localPosition = po;
        }
    }
}
