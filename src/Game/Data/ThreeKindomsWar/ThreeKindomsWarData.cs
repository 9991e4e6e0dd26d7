/*
 * Holds the client state for the three war lines: per-stage progress, the selected stage and an
 * item that accrues over time. UpdateThreeKindomsWar(warID, chapterID) reads the line's last
 * unlocked id, advances it to the next stage with GetCurSceneID, and sets each stage of the
 * chapter to passed, open or locked through the single-stage overload. That overload builds
 * dicThreekindomsWarVo entries on demand. The purchase helpers read a ';'-separated param on the
 * item to find the current purchase count and its price. UpdateTigerTime accrues item 1080101 from
 * elapsed server time. Listeners are notified through the Action fields, and Reset prepares the
 * object for reuse.
 */
using System;
using System.Collections.Generic;

public class ThreeKindomsWarData : BaseData
{
    //购买虎的时间
    public DateTime tigerDateTime;

    /// <summary>
    /// Amount of item 1080101 accrued since tigerDateTime but not yet in the item's own count.
    /// UpdateTigerTime keeps the held count plus this value at or below configVo.max.
    /// </summary>
    public int addTigerNumber;

    /// <summary>
    /// Keyed by war id, then chapter id, then stage id. The single-stage update takes the war and
    /// chapter keys from the stage config (warid, chapter_map), so a stage without config is filed
    /// under 0 and 0. SelectThreeKindomsWarVo reads it with the WarLevelType value as the war key,
    /// so those values must match the configs' warid.
    /// </summary>
    public Dictionary<int, Dictionary<int, Dictionary<int, ThreeKindomsWarVo>>> dicThreekindomsWarVo = new Dictionary<int, Dictionary<int, Dictionary<int, ThreeKindomsWarVo>>>();

    public DupWarInfoMessageVo curLastUnlockDupWarInfoVo = new DupWarInfoMessageVo();

    public SelectThreeKindomsWarVo curSelectThreeKindomsWarVo = new SelectThreeKindomsWarVo();

    public List<int> MaxChapterNum = new List<int>();

    /// <summary>
    /// Raised with (warID, chapterID) after a chapter's stage states are rebuilt.
    /// </summary>
    public Action<int,int> UpdateThreeKindomsWarDelegate;

    public Action<int> UpdateThreeKindomsWarProgressDelegate;

    /// <summary>
    /// Raised with the id 1080101 whenever addTigerNumber changes.
    /// </summary>
    public Action<int> UpdateTigerNumberDelegate;

    /// <summary>
    /// Fetched from DataManager on every access instead of being cached.
    /// </summary>
    public static ThreeKindomsWarData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<ThreeKindomsWarData>();
        }
    }

    /// <summary>
    /// Replaces the message and selection objects with new ones, so references held elsewhere to
    /// the old objects no longer receive updates.
    /// </summary>
    public override void Reset()
    {
        dicThreekindomsWarVo.Clear();
        curLastUnlockDupWarInfoVo = new DupWarInfoMessageVo();
        curSelectThreeKindomsWarVo = new SelectThreeKindomsWarVo();
        MaxChapterNum.Clear();
        addTigerNumber = 0;
        UpdateThreeKindomsWarDelegate = null;
        UpdateTigerNumberDelegate = null;
    }

    /// <summary>
    /// 更新攻关赛各个关卡信息
    /// </summary>
    public void UpdateThreeKindomsWar(int warID,int chapterID)
    {
        // Rebuilds every stage state in one chapter of one line from the last unlocked id. It
        // stays -1 when the message object is null, when warID matches no line, or when the
        // unlocked id has no config. In that case, or with 0, the method returns before any state
        // change or delegate call.
        int lastUnlockId = -1;
        if(curLastUnlockDupWarInfoVo != null)
        {
            if(warID == (int)WarLevelType.WarLine1)
            {
                lastUnlockId = GetCurSceneID(curLastUnlockDupWarInfoVo.lastUnlockMainTaskId1,WarLevelType.WarLine1);
                
            }
            else if(warID == (int)WarLevelType.WarLine2)
            {
                lastUnlockId = GetCurSceneID(curLastUnlockDupWarInfoVo.lastUnlockMainTaskId2,WarLevelType.WarLine2);
            }
            else if(warID == (int)WarLevelType.WarLine3)
            {
                lastUnlockId = GetCurSceneID(curLastUnlockDupWarInfoVo.lastUnlockMainTaskId3,WarLevelType.WarLine3);
            }
        }
        if(lastUnlockId == 0 || lastUnlockId == -1)
        {
            return;
        }
        List<InstanceWarConfigVo> instanceConfigList = GetConfigListByChapterType(warID, chapterID);
        for(int i = 0;i < instanceConfigList.Count;i++)
        {
            // Every stage with a smaller id than the current stage counts as passed, so play order
            // follows id order. The current stage gets a WithCur state, and later stages are open
            // or locked depending on the role level and openlevel. Without a current role, stages
            // from the current one onward keep their old state.
            if(lastUnlockId > instanceConfigList[i].id)
            {
                UpdateThreeKindomsWar(instanceConfigList[i].id, ArenaTaskProgressState.Pass);
            }
            else if(RoleData.Ins.GetCurRole() != null)
            {
                if (RoleData.Ins.GetCurRole().level >= instanceConfigList[i].openlevel)
                {
                    if (instanceConfigList[i].id == lastUnlockId)
                    {
                        UpdateThreeKindomsWar(instanceConfigList[i].id, ArenaTaskProgressState.NoPassOpenWithCur);
                    }
                    else
                    {
                        UpdateThreeKindomsWar(instanceConfigList[i].id, ArenaTaskProgressState.NoPassOpen);
                    }
                }
                else
                {
                    if (instanceConfigList[i].id == lastUnlockId)
                    {
                        UpdateThreeKindomsWar(instanceConfigList[i].id, ArenaTaskProgressState.NoPassNoOpenWithCur);
                    }
                    else
                    {
                        UpdateThreeKindomsWar(instanceConfigList[i].id, ArenaTaskProgressState.NoPassNoOpen);
                    }
                }
            }
        }
        if(UpdateThreeKindomsWarDelegate != null)
        {
            UpdateThreeKindomsWarDelegate(warID, chapterID);
        }
    }

    /// <summary>
    /// Returns the stage to play next on a line. Nothing unlocked (0) gives the line's fixed start
    /// id. Otherwise it returns the config's nextid when set, or the unlocked id itself when nextid
    /// is 0. It returns -1 when the unlocked id has no config or the type is not one of the three
    /// lines.
    /// </summary>
    private int GetCurSceneID(int lastUnlockId , WarLevelType type)
    {
        int curSceneID = -1;
        if (lastUnlockId == 0)
        {
            if (type == WarLevelType.WarLine1)
            {
                curSceneID = 701101;
            }
            else if (type == WarLevelType.WarLine2)
            {
                curSceneID = 702101;
            }
            else if (type == WarLevelType.WarLine3)
            {
                curSceneID = 703101;
            }
        }
        else
        {
            InstanceWarConfigVo instanceConfig = ConfigManager.Ins.Get<InstanceWarConfigVo>(lastUnlockId);
            if (instanceConfig != null)
            {
                if (instanceConfig.nextid == 0)
                {
                    curSceneID = lastUnlockId;
                }
                else
                {
                    curSceneID = instanceConfig.nextid;
                }
            }
        }
        return curSceneID;
    }

    /// <summary>
    /// Sets one stage's state and returns its entry. Missing war or chapter dictionaries and a
    /// missing stage entry are created on the way; new entries load their config in the
    /// ThreeKindomsWarVo constructor. Id 0 returns null and changes nothing. Each call looks the
    /// config up twice to find the keys.
    /// </summary>
    public ThreeKindomsWarVo UpdateThreeKindomsWar(int id,ArenaTaskProgressState state)
    {
        if(id != 0)
        {
            int warID = GetWarIDTypeBySceneID(id);
            int chapterID = GetChapterTypeBySceneID(id);
            if (dicThreekindomsWarVo.ContainsKey(warID))
            {
                if (dicThreekindomsWarVo[warID].ContainsKey(chapterID))
                {
                    if (dicThreekindomsWarVo[warID][chapterID].ContainsKey(id))
                    {
                        dicThreekindomsWarVo[warID][chapterID][id].state = state;
                    }
                    else
                    {
                        ThreeKindomsWarVo threekindomsWarVo = new ThreeKindomsWarVo(id, state);
                        dicThreekindomsWarVo[warID][chapterID].Add(id, threekindomsWarVo);
                    }
                }
                else
                {
                    Dictionary<int, ThreeKindomsWarVo> diction = new Dictionary<int, ThreeKindomsWarVo>();
                    ThreeKindomsWarVo threekindomsWarVo = new ThreeKindomsWarVo(id, state);
                    diction.Add(id, threekindomsWarVo);
                    dicThreekindomsWarVo[warID].Add(chapterID, diction);
                }
            }
            else
            {
                Dictionary<int, ThreeKindomsWarVo> diction = new Dictionary<int, ThreeKindomsWarVo>();
                ThreeKindomsWarVo threekindomsWarVo = new ThreeKindomsWarVo(id, state);
                diction.Add(id, threekindomsWarVo);
                Dictionary<int, Dictionary<int, ThreeKindomsWarVo>> ChapterTypeDic = new Dictionary<int, Dictionary<int, ThreeKindomsWarVo>>();
                ChapterTypeDic.Add(chapterID, diction);
                dicThreekindomsWarVo.Add(warID, ChapterTypeDic);
            }
            return dicThreekindomsWarVo[warID][chapterID][id];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Builds six candidate ids as 700000 + warType*1000 + chapterType*100 + i. For example,
    /// warType 2 and chapterType 3 give 702301 to 702306. Ids without config are logged and
    /// skipped, so the list can be shorter or empty. Chapters outside 1 to 12 give an empty list.
    /// </summary>
    public List<InstanceWarConfigVo> GetConfigListByChapterType(int warType,int chapterType)
    {
        List<InstanceWarConfigVo> list = new List<InstanceWarConfigVo>();
        if(chapterType >= 1 && chapterType <= 12)
        {
            for(int i = 1; i <= 6; i++)
            {
                int instanceID = 700000 + warType * 1000 + chapterType * 100 + i;
                InstanceWarConfigVo instanceWarConfig = ConfigManager.Ins.Get<InstanceWarConfigVo>(instanceID);
                if(instanceWarConfig != null)
                {
                    list.Add(instanceWarConfig);
                }
                else
                {
                    LogUtil.Log_chq("找不到擂台表格关卡id" + instanceID);
                }
            }
        }
        else
        {
            LogUtil.Log_chq("不存在该擂台章节" + chapterType);
        }
        return list;
    }

    /// <summary>
    /// Returns the stage's chapter_map, or 0 when the id has no config.
    /// </summary>
    public int GetChapterTypeBySceneID(int sceneID)
    {
        int chapterType = 0;
        InstanceWarConfigVo instanceWarConfig = ConfigManager.Ins.Get<InstanceWarConfigVo>(sceneID);
        if(instanceWarConfig != null)
        {
            chapterType = instanceWarConfig.chapter_map;
        }
        return chapterType;
    }

    /// <summary>
    /// Returns the stage's warid, or 0 when the id has no config.
    /// </summary>
    public int GetWarIDTypeBySceneID(int sceneID)
    {
        int warType = 0;
        InstanceWarConfigVo instanceWarConfig = ConfigManager.Ins.Get<InstanceWarConfigVo>(sceneID);
        if(instanceWarConfig != null)
        {
            warType = instanceWarConfig.warid;
        }
        return warType;
    }

    /// <summary>
    /// 根据itemID来获取购买消耗
    /// </summary>
    public int GetConsumeNumByItemID(int itemId)
    {
        // param3 in the item config lists one price per purchase, separated by ';'. The price at
        // the current purchase count is used, clamped to the last entry. With "10;20;40", one
        // purchase gives 20 and five purchases give 40. If the item is not held, the first price
        // is used. A missing config gives 0.
        ItemVo itemVo = ItemData.Ins.GetItem(itemId);
        if (itemVo != null && itemVo.messageVo != null)
        {
            int buyNum = GetBuyNumber(itemId);
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
            if (itemConfigVo != null)
            {
                string[] consumeList = itemConfigVo.param3.Split(';');
                if (consumeList.Length > buyNum && buyNum >= 0)
                {
                    if (buyNum == 0)
                    {
                        return GameUtil.IntParse(consumeList[0]);
                    }
                    else
                    {
                        return GameUtil.IntParse(consumeList[buyNum]);
                    }
                }
                else
                {
                    if (buyNum >= consumeList.Length)
                    {
                        return GameUtil.IntParse(consumeList[consumeList.Length - 1]);
                    }
                    else
                    {
                        // Reached only when the purchase count is negative.
                        return 0;
                    }
                }
            }
            else
            {
                return 0;
            }
        }
        else
        {
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
            if (itemConfigVo != null)
            {
                string[] consumeList = itemConfigVo.param3.Split(';');
                if (consumeList.Length >= 1)
                {
                    return GameUtil.IntParse(consumeList[0]);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// The item's param starts with a purchase timestamp, converted by
    /// WorldData.Ins.JavaTimeToCSharpTime, followed by a count. The count applies only while less
    /// than a full day of server time has passed since that timestamp; otherwise it is 0. This is a
    /// rolling 24-hour window: after 23 hours the count is kept, after 25 hours it resets.
    /// </summary>
    public int GetBuyNumber(int itemId)
    {
        int buyNum = 0;
        ItemVo itemVo = ItemData.Ins.GetItem(itemId);
        if (itemVo != null && itemVo.messageVo != null && !string.IsNullOrEmpty(itemVo.messageVo.param))
        {
            long buyDateTime = long.Parse(itemVo.messageVo.param.Split(';')[0]);
            TimeSpan time = Game.Ins.serverTime - WorldData.Ins.JavaTimeToCSharpTime(buyDateTime);
            if (time.Days < 1 && itemVo.messageVo.param.Split(';').Length >= 2)
            {
                buyNum = GameUtil.IntParse(itemVo.messageVo.param.Split(';')[1]);
            }
        }
        return buyNum;
    }

    /// <summary>
    /// Uses the third ';' field of the item's param as the start time for accrual. With fewer than
    /// three fields, tigerDateTime stays unchanged.
    /// </summary>
    public void SetTigerDataTime(int itemId)
    {
        ItemVo itemVo = ItemData.Ins.GetItem(itemId);
        if (itemVo != null && itemVo.messageVo != null && !string.IsNullOrEmpty(itemVo.messageVo.param) && itemVo.messageVo.param.Split(';').Length >= 3)
        {
            long buyDateTime = GameUtil.LongParse(itemVo.messageVo.param.Split(';')[2]);
            tigerDateTime = WorldData.Ins.JavaTimeToCSharpTime(buyDateTime);
        }
    }

    /// <summary>
    /// Accrues item 1080101 at param1 units per hour since tigerDateTime. For example, a speed of 2
    /// and 90 minutes elapsed gives floor(1.5 × 2) = 3. Listeners are called only when the accrued
    /// amount changes.
    /// </summary>
    public void UpdateTigerTime()
    {
        ItemVo itemVo = ItemData.Ins.GetItem(1080101);
        if (itemVo != null && itemVo.messageVo != null)
        {
            // Once the held count plus the accrued amount reaches max, nothing is recomputed, so
            // addTigerNumber keeps its capped value.
            if(itemVo.messageVo.itemNum + addTigerNumber < itemVo.configVo.max)
            {
                int tigerMakeSpeed = GameUtil.IntParse(itemVo.configVo.param1);
                if (tigerMakeSpeed != 0)
                {
                    double time = (Game.Ins.serverTime - tigerDateTime).TotalSeconds;
                    int nowAddTigerNumber = (int)Math.Floor((time / 3600d) * tigerMakeSpeed);
                    if (nowAddTigerNumber != addTigerNumber)
                    {
                        if (itemVo.messageVo.itemNum + nowAddTigerNumber < itemVo.configVo.max)
                        {
                            addTigerNumber = nowAddTigerNumber;
                        }
                        else
                        {
                            // Caps accrual at the space left below max; for example, max 10 with 8
                            // held gives 2.
                            addTigerNumber = itemVo.configVo.max - itemVo.messageVo.itemNum;
                        }
                        if (UpdateTigerNumberDelegate != null)
                        {
                            UpdateTigerNumberDelegate(1080101);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when the selected stage has a config whose attordef is 1. Any missing link on the
    /// way gives false.
    /// </summary>
    public bool IsDefendWar()
    {
        if(curSelectThreeKindomsWarVo != null)
        {
            if(curSelectThreeKindomsWarVo.curThreeKindomsWarVo != null)
            {
                if(curSelectThreeKindomsWarVo.curThreeKindomsWarVo.configVo != null)
                {
                    if (curSelectThreeKindomsWarVo.curThreeKindomsWarVo.configVo.attordef == 1)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
