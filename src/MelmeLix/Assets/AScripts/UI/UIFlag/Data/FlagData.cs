/*
 * Keeps the client-side table of army flags, one FlagVo per flag group keyed by the config id
 * divided by 10000, along with the flag currently selected for display. InitData seeds the table
 * with placeholder entries from a semicolon list in config 8204. Server messages then merge in
 * through UpdateArmyFlag. Between server updates, repeated calls to UpdateInlineProgressData
 * advance time-based experience locally. Views read entries through the Get methods and hear about
 * changes through the three public delegates, which Reset clears along with all data. Requests go
 * out through NetManager without touching local state.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs a flag's server message with the config row for its current config id; a config id splits
/// as group * 10000 + state * 100 + level, so 7010305 is group 701, state 3, level 5.
/// </summary>
public class FlagVo
{
    public int flagId;          //军旗id
    public int flagConfigId;    //流转id
    public ArmyFlagMessageVo messageVo;
    public FlagConfigVo configVo;

    //internal数据
    public int accumulateNum;   //军旗累增量

    public FlagVo(int id, ArmyFlagMessageVo armyFlagMessageVo)
    {
        // Integer division drops the last four digits, leaving the group number that FlagData uses
        // as the dictionary key.
        this.flagId = id / 10000;
        this.flagConfigId = id;
        messageVo = armyFlagMessageVo;
        // configVo stays null when the config table has no row for this id, which is why readers
        // check it before use.
        configVo = ConfigManager.Ins.Get<FlagConfigVo>(id);
        accumulateNum = 0;
    }

    /// <summary>
    /// Reads the config id back from messageVo, so messageVo must already hold the new server data;
    /// local accumulation is also reset to restart from the new server values.
    /// </summary>
    public void UpdateInfo()
    {
        flagConfigId = messageVo.flagConfigId;
        configVo = ConfigManager.Ins.Get<FlagConfigVo>(this.flagConfigId);
        messageVo.isOpen = true;
        accumulateNum = 0;
    }
}

public class FlagData : BaseData
{
    public FlagVo curSelectFlagVo;
    public int curStateId;
    public bool isFirstFlagTipShow = false;

    public Action<int> updateFlagDelegate;
    public Action<int> UpdateTabRedPointDelegate;    //更新tab红点提示
    public Action UpdatEChangeArmyFlagDelegate;    //更换武将上阵军旗数据
    /// <summary>
    /// Keyed by flag group (config id / 10000), so each group has at most one FlagVo.
    /// </summary>
    Dictionary<int, FlagVo> dicArmyFlag_Vo = new Dictionary<int, FlagVo>();

    public static FlagData Ins { get { return DataManager.Ins.GetBaseData<FlagData>(); } }

    /// <summary>
    /// Also drops every delegate, so views must subscribe again after a reset.
    /// </summary>
    public override void Reset()
    {
        dicArmyFlag_Vo.Clear();
        curSelectFlagVo = null;
        curStateId = 0;
        updateFlagDelegate = null;
        UpdateTabRedPointDelegate = null;
        isFirstFlagTipShow = false;
        UpdatEChangeArmyFlagDelegate = null;
    }

    #region 发送协议
    /// <summary>
    /// 请求军旗强化升级
    /// </summary>
    /// <param name="flagID">军旗ID</param>
    public void SendUpgradeArmyFlagReq(int flagID)
    {
        //flagID军旗ID 将军id+军旗类型+4位强化等级
        UpgradeArmyFlagReqSendVo reqSend = new UpgradeArmyFlagReqSendVo();
        reqSend.flagID = flagID;
        NetManager.Ins.SendSocket(reqSend);
    }

    public void SendChangeArmyFlagReq(int flagID)
    {
        //flagID军旗ID 将军id+军旗类型+4位强化等级
        ChangeArmyFlagReqSendVo reqSend = new ChangeArmyFlagReqSendVo();
        reqSend.flagID = flagID;
        NetManager.Ins.SendSocket(reqSend);
    }
    #endregion

    #region 接收协议
    /// <summary>
    /// Adds a placeholder entry for each non-zero group listed in config 8204, then picks the
    /// selected flag; nothing happens if that config row is missing.
    /// </summary>
    public void InitData()
    {
        CurConfigConfigVo curConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(8204);
        if (curConfigVo != null)
        {
            string[] ids = curConfigVo.parameter.Split(';');
            for (int i = 0; i < ids.Length; i++)
            {
                int armyFlagId = GameUtil.IntParse(ids[i]);
                // Groups already present are skipped, so data that arrived earlier from the server
                // is not overwritten by placeholders.
                if (armyFlagId != 0 && !dicArmyFlag_Vo.ContainsKey(armyFlagId))
                {
                    ArmyFlagMessageVo armyFlagMessageVo = new ArmyFlagMessageVo();
                    // Starting config id for the group is state 1, level 0, so group 701 becomes
                    // 7010100.
                    int initflagId = armyFlagId * 10000 + 100;
                    armyFlagMessageVo.Init(initflagId);
                    FlagVo vo = new FlagVo(initflagId, armyFlagMessageVo);
                    dicArmyFlag_Vo.Add(armyFlagId, vo);
                }
            }
            // If the chosen group has no entry, GetFlagVo returns null and UpdateCurData leaves
            // the selection unchanged.
            UpdateCurData(GetFlagVo(FindSelectFlagId()));
        }
    }

    public void UpdateCurData(FlagVo flagVo)
    {
        if (flagVo != null)
        {
            curSelectFlagVo = flagVo;
            // Keeps group and state together, e.g. 7010305 / 100 = 70103; FlagGainMediator
            // compares against values of this form.
            curStateId = curSelectFlagVo.flagConfigId / 100;
        }
    }

    /// <summary>
    /// Returns 701 unless some open ui_type 3 flag has levelexp at or above its Streng_up; if
    /// several match, the last one in dictionary order wins.
    /// </summary>
    public int FindSelectFlagId()
    {
        int flagId = 701;
        List<FlagVo> list = GetFlagVoList();
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].messageVo != null && list[i].messageVo.isOpen == true && list[i].configVo != null && list[i].configVo.ui_type == 3)
                {
                    if (list[i].messageVo.levelexp >= list[i].configVo.Streng_up)
                    {
                        flagId = list[i].flagId;
                    }
                }
            }
        }
        return flagId;
    }

    /// <summary>
    /// 军功实体id更新
    /// </summary>
    /// <param name="armyFlagList"></param>
    public void UpdateArmyFlag(List<ArmyFlagMessageVo> armyFlagList)
    {
        if (armyFlagList != null)
        {
            foreach (ArmyFlagMessageVo vo in armyFlagList)
            {
                UpdateArmyFlag(vo);
            }
        }
    }

    /// <summary>
    /// 军功实体id更新
    /// </summary>
    /// <param name="armyFlagMessageVo"></param>
    public FlagVo UpdateArmyFlag(ArmyFlagMessageVo armyFlagMessageVo)
    {
        if (armyFlagMessageVo == null)
        {
            return null;
        }
        int flagId = armyFlagMessageVo.flagConfigId / 10000;
        if (dicArmyFlag_Vo.ContainsKey(flagId))
        {
            // An existing message object is updated in place; an entry without one takes the
            // incoming object.
            if (dicArmyFlag_Vo[flagId].messageVo != null)
            {
                dicArmyFlag_Vo[flagId].messageVo.UpdateData(armyFlagMessageVo);
            }
            else
            {
                dicArmyFlag_Vo[flagId].messageVo = armyFlagMessageVo;
            }
        }
        else
        {
            FlagVo vo = new FlagVo(armyFlagMessageVo.flagConfigId, armyFlagMessageVo);
            dicArmyFlag_Vo.Add(flagId, vo);
        }
        // Runs for new and existing entries alike so the config row follows a config id that may
        // have changed.
        dicArmyFlag_Vo[flagId].UpdateInfo();
        if (updateFlagDelegate != null)
        {
            updateFlagDelegate(flagId);
        }
        return dicArmyFlag_Vo[flagId];
    }

    //根据flagId获取军旗实体vo
    public FlagVo GetFlagVo(int flagId)
    {
        if (dicArmyFlag_Vo.ContainsKey(flagId))
        {
            return dicArmyFlag_Vo[flagId];
        }
        return null;
    }

    /// <summary>
    /// Every group except 701, in a new list ordered by SortUtil.
    /// </summary>
    public List<FlagVo> GetSpecialFlagVoList()
    {
        List<FlagVo> list = new List<FlagVo>();
        foreach (FlagVo item in dicArmyFlag_Vo.Values)
        {
            if (item.flagId != 701)
            {
                list.Add(item);
            }
        }
        SortUtil.Sort(list);
        return list;
    }

    /// <summary>
    /// A fresh copy in dictionary order; never null, but empty before any data arrives.
    /// </summary>
    public List<FlagVo> GetFlagVoList()
    {
        List<FlagVo> list = new List<FlagVo>();
        foreach (FlagVo item in dicArmyFlag_Vo.Values)
        {
            list.Add(item);
        }
        return list;
    }

    //获取军旗上方展示的军旗
    public FlagVo GetFirstFlagVo()
    {
        // Returns group 701, or null when no entry for it exists yet.
        foreach (FlagVo item in dicArmyFlag_Vo.Values)
        {
            if (item.flagId == 701)
            {
                return item;
            }
        }
        return null;
    }

    public int GetStateByFlagConfigId(int flagConfigId)
    {
        // Middle two digits: 7010305 % 10000 = 305, then / 100 = 3.
        int curFlagId = flagConfigId % 10000 / 100;
        return curFlagId;
    }

    public int GetLevelByFlagConfigId(int flagConfigId)
    {
        // Last two digits: 305 % 100 = 5.
        int curLevelId = flagConfigId % 10000 %100;
        return curLevelId;
    }

    //更新军令数据
    public void UpdateInlineProgressData()
    {
        // Each call advances each flag by at most one step, so several elapsed steps are worked
        // off over successive calls.
        foreach (var item in dicArmyFlag_Vo.Values)
        {
            if (item != null && item.configVo != null && item.messageVo != null && item.messageVo.isOpen == true)
            {
                // Only open ui_type 3 flags with Streng_type 3 and exactly three parameters grow
                // here; parameter 0 is used as seconds per step, 1 as the gain per step, and 2 as
                // the cap on dayexp plus accumulateNum.
                if (item.configVo.ui_type == 3 && item.configVo.Streng_type == 3 && item.configVo.Streng_paramList.Count == 3)
                {
                    //增长时间是否已到
                    int delta = WorldData.Ins.GetDeltaTime(item.messageVo.expStartTime.AddSeconds(item.configVo.Streng_paramList[0]));
                    // A delta of zero or less is treated as the step time having been reached;
                    // once dayexp plus accumulateNum hits the cap, nothing more happens.
                    if (delta <= 0 && item.messageVo.dayexp + item.accumulateNum < item.configVo.Streng_paramList[2])
                    {
                        // Example: with dayexp 40, accumulateNum 0 and parameters 60, 10, 45, exp
                        // is 50 and reaches the cap, so accumulateNum becomes 45 - 40 = 5 and the
                        // next call stops at the cap check.
                        int exp = item.messageVo.dayexp + item.accumulateNum + item.configVo.Streng_paramList[1];
                        //经验是否增长到上限，更新页签上的红点提示
                        int allexp = item.messageVo.levelexp + exp;
                        // The red point is fired on every step where levelexp plus exp reaches
                        // Streng_up, not only the first time.
                        if (allexp >= item.configVo.Streng_up && UpdateTabRedPointDelegate != null)
                        {
                            UpdateTabRedPointDelegate(item.flagId);
                        }
                        if (exp >= item.configVo.Streng_paramList[2])
                        {
                            item.accumulateNum = item.configVo.Streng_paramList[2] - item.messageVo.dayexp;
                        }
                        else
                        {
                            item.accumulateNum += item.configVo.Streng_paramList[1];
                        }
                        // The start time moves forward by exactly one step rather than to the
                        // current time, so later steps stay on the same schedule.
                        item.messageVo.expStartTime = item.messageVo.expStartTime.AddSeconds(item.configVo.Streng_paramList[0]);
                    }
                }
            }
        }
    }

    //判断军旗资源是否足够
    public bool JudgeIsEnoughConsume()
    {
        // Stays true when group 701 or its config row is missing.
        bool result = true;

        FlagVo flagVo = GetFirstFlagVo();
        if (flagVo != null && flagVo.configVo != null)
        {
            if (flagVo.configVo.next_level == 0)
            {
                result = false;
            }
            else
            {
                // Streng_consume holds itemId|count entries separated by ';'. Entries without
                // exactly two parts, or whose item has no config row, are ignored. The first item
                // held in fewer than the required count returns false.
                string[] consumes = flagVo.configVo.Streng_consume.Split(';');
                for (int i = 0; i < consumes.Length; i++)
                {
                    string[] pro = consumes[i].Split('|');
                    if (pro.Length == 2)
                    {
                        int itemId = GameUtil.IntParse(pro[0]);
                        int itemCount = GameUtil.IntParse(pro[1]);

                        ItemConfigVo configItem = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
                        if (configItem != null)
                        {
                            int itemNum = (int)ItemManager.Ins.GetItemNum(itemId);
                            if (itemCount > itemNum)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            
        }
        return result;
    }

    //刷新更换武将数据
    public void RefreshChangeArmyFlag()
    {
        // Both flag response handlers call this after they replace the role data.
        if (UpdatEChangeArmyFlagDelegate != null)
        {
            UpdatEChangeArmyFlagDelegate();
        }
    }
    #endregion
}
