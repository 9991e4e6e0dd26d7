/*
 * Keeps the client-side state of monthly sign-in: a server message with the signed days, reward
 * index and resign count, and a dictionary of per-day entries rebuilt from it. Server data arrives
 * through UpdateCurMonthLoginData or the proto receivers, InitDate rebuilds the day entries, and
 * the three Action delegates tell a subscribed window to redraw. Days are keyed as month * 100 +
 * day, so March 5 is 305. Requests go out through NetManager, and Reset clears the message, the
 * day entries and the delegates.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One calendar day of the sign grid: its encoded id, the SignmonthlyConfigVo fetched with that
/// same id, and its sign state.
/// </summary>
public class MonthLoginVo
{
    public int id;
    public SignmonthlyConfigVo configVo;
    public MonthLoginItemState state;

    public MonthLoginVo(int id, MonthLoginItemState state)
    {
        this.id = id;
        this.configVo = ConfigManager.Ins.Get<SignmonthlyConfigVo>(id);
        this.state = state;
    }
    public void UpdateInfo()
    {

    }
}

public class MonthLoginData : BaseData
{
    /// <summary>
    /// These fire for a full rebuild after a server message, for one day's state change (with its
    /// id), and for a change of the accumulated reward index.
    /// </summary>
    public Action updateCurMonthLoginDelegate;
    public Action<int> updateMonthLoginItemDelegate;
    public Action updateAccumulateRewardDelegate;

    public MonthLoginMessageVo curMonthLoginMessageVo = new MonthLoginMessageVo();
    public Dictionary<int, MonthLoginVo> dicMonthLoginVo = new Dictionary<int, MonthLoginVo>();
    /// <summary>
    /// UpdateModule assigns the caller's list itself, so this field shares that list.
    /// </summary>
    public List<int> closeModuleList = new List<int>();

    public static MonthLoginData Ins
    {
        get { return DataManager.Ins.GetBaseData<MonthLoginData>(); }
    }

    public override void Reset()
    {
        updateCurMonthLoginDelegate = null;
        updateMonthLoginItemDelegate = null;
        updateAccumulateRewardDelegate = null;
        curMonthLoginMessageVo = new MonthLoginMessageVo();
        dicMonthLoginVo.Clear();
    }
    public void SendMonthLoginReq(int dayOfMonth)
    {
        var sendVo = new MonthLoginReqSendVo();
        sendVo.dayOfMonth = dayOfMonth;
        NetManager.Ins.SendSocket(sendVo);
    }
    public void SendReceiveAccSignAwardReq(int awardId)
    {
        var sendVo = new ReceiveAccSignAwardReqSendVo();
        sendVo.awardId = awardId;
        NetManager.Ins.SendSocket(sendVo);
    }
    /// <summary>
    /// Rebuilds dicMonthLoginVo for the current local month. If today is March 5, days 301–304
    /// become ResignState, 305 becomes CurSignState and 306–331 become NoAchieveState, and then
    /// every id in hadSignDayList is overwritten as HadSignState. The server's month is read from
    /// the first signed day (305 / 100 = 3). If it differs from the local month, an error is logged
    /// and the dictionary stays empty, as it also does when there is no message object.
    /// </summary>
    public void InitDate()
    {
        dicMonthLoginVo.Clear();
        DateTime now = DateTime.Now;
        int year = now.Year;
        int month = now.Month;
        int day = now.Day;

        var monthDays = DateTime.DaysInMonth(year, month);

        if (curMonthLoginMessageVo != null)
        {
            var hadSignCount = curMonthLoginMessageVo.hadSignDayList.Count;
            if (hadSignCount > 0)
            {
                var serverMonth = curMonthLoginMessageVo.hadSignDayList[0] / 100;
                if (serverMonth == month)
                {
                    //初始化当月的所有可签到时间 都为未签状态
                    for (int i = 0; i < monthDays; i++)
                    {
                        int curSignDay = month * 100 + day;
                        int curInitSignDay = month * 100 + i + 1;
                        var item = new MonthLoginVo(curInitSignDay, MonthLoginItemState.NoAchieveState);
                        //如果初始化的日期小于当前日期 改为补签状态
                        if (curInitSignDay < curSignDay)
                        {
                            item.state = MonthLoginItemState.ResignState;
                        }
                        else if (curInitSignDay == curSignDay)
                        {
                            item.state = MonthLoginItemState.CurSignState;
                        }
                        if (!dicMonthLoginVo.ContainsKey(curInitSignDay))
                        {
                            dicMonthLoginVo.Add(curInitSignDay, item);
                        }
                        else
                        {
                            dicMonthLoginVo[curInitSignDay] = item;
                        }
                    }

                    //将可以签到的都改为已签状态
                    for (int j = 0; j < hadSignCount; j++)
                    {
                        // This runs after the day loop, so a signed day's HadSignState replaces
                        // the Resign or CurSign state set above.
                        var item = new MonthLoginVo(curMonthLoginMessageVo.hadSignDayList[j], MonthLoginItemState.HadSignState);
                        if (!dicMonthLoginVo.ContainsKey(curMonthLoginMessageVo.hadSignDayList[j]))
                        {
                            dicMonthLoginVo.Add(curMonthLoginMessageVo.hadSignDayList[j], item);
                        }
                        else
                        {
                            dicMonthLoginVo[curMonthLoginMessageVo.hadSignDayList[j]] = item;
                        }
                    }
                }
                else
                {
                    LogUtil.LogError_sys("当前月份与服务器月份时间不符合：" + month + ":" + serverMonth);
                }
            }
            else
            {
                //初始化当月的所有可签到时间 都为未签状态
                for (int i = 0; i < monthDays; i++)
                {
                    int curSignDay = month * 100 + day;
                    int curInitSignDay = month * 100 + i + 1;
                    var item = new MonthLoginVo(curInitSignDay, MonthLoginItemState.NoAchieveState);
                    //如果初始化的日期小于当前日期 改为补签状态
                    if (curInitSignDay < curSignDay)
                    {
                        item.state = MonthLoginItemState.ResignState;
                    }
                    else if (curInitSignDay == curSignDay)
                    {
                        item.state = MonthLoginItemState.CurSignState;
                    }
                    if (!dicMonthLoginVo.ContainsKey(curInitSignDay))
                    {
                        dicMonthLoginVo.Add(curInitSignDay, item);
                    }
                    else
                    {
                        dicMonthLoginVo[curInitSignDay] = item;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The incoming message is merged into the existing curMonthLoginMessageVo through UpdateData
    /// rather than replacing the object. The grid is then rebuilt and the window told to redraw. A
    /// null message is ignored.
    /// </summary>
    public void UpdateCurMonthLoginData(MonthLoginMessageVo messageVo)
    {
        if (messageVo != null)
        {
            curMonthLoginMessageVo.UpdateData(messageVo);
            //刷新列表实体状态
            InitDate();
            if (updateCurMonthLoginDelegate != null)
            {
                updateCurMonthLoginDelegate();
            }
        }
    }

    /// <summary>
    /// Changes one day's state in place and notifies with its id. Unknown ids are ignored without
    /// notifying.
    /// </summary>
    public void UpdateMonthLoginItem(int id, MonthLoginItemState state)
    {
        if (dicMonthLoginVo.ContainsKey(id))
        {
            dicMonthLoginVo[id].state = state;
            if (updateMonthLoginItemDelegate != null)
            {
                updateMonthLoginItemDelegate(id);
            }
        }
    }

    /// <summary>
    /// Returns a new list, so callers can keep it while the dictionary is rebuilt.
    /// </summary>
    public List<MonthLoginVo> GetMonthLoginVoList()
    {
        List<MonthLoginVo> tmpList = new List<MonthLoginVo>();
        foreach (var monthLogin in dicMonthLoginVo.Values)
        {
            tmpList.Add(monthLogin);
        }
        return tmpList;
    }

    /// <summary>
    /// Logs and returns null for an id that is not in the grid, such as a day of another month.
    /// </summary>
    public MonthLoginVo GetMonthLoginVo(int id)
    {
        if (dicMonthLoginVo.ContainsKey(id))
        {
            return dicMonthLoginVo[id];
        }
        LogUtil.Log_sl("GetMonthLogin Error : " + id);
        return null;
    }

    public void UpdateModule(List<int> closeList)
    {
        closeModuleList = closeList;
    }

    /// <summary>
    /// 检测到跨天后 重置补签次数 并刷新
    /// </summary>
    public void CheckAcrossDay()
    {
        // The rebuild uses DateTime.Now, so yesterday's CurSignState day becomes ResignState
        // unless it was signed.
        if (curMonthLoginMessageVo != null)
        {
            curMonthLoginMessageVo.dayReSignTimes = 0;
            InitDate();
        }
    }

    /// <summary>
    /// Counts HadSignState entries in the rebuilt grid rather than in hadSignDayList, so it returns
    /// 0 when InitDate left the grid empty.
    /// </summary>
    public int GetHadSignNum()
    {
        int index = 0;
        foreach (var vo in dicMonthLoginVo.Values)
        {
            if (vo.state == MonthLoginItemState.HadSignState)
            {
                index++;
            }
        }
        return index;
    }

    /// <summary>
    /// Reads price tiers from config 8402, a ';'-separated list of 'count|price' pairs, and picks
    /// the tier whose count threshold the given resign count has reached. With "0|10;3|20;6|50",
    /// count 4 stops at threshold 6 and steps back to 20, and count 7 reaches the last threshold
    /// and gives 50. Any count below the first threshold uses the first price. Returns 0 when the
    /// config row is missing.
    /// </summary>
    public int GetCostByResignNum(int count)
    {
        var configVo = ConfigManager.Ins.Get<CurConfigConfigVo>(8402);
        if (configVo != null)
        {
            string paraStr = configVo.parameter;
            //用于判断是否多个档位
            List<string> IncreaseList = new List<string>();
            //补签次数
            List<int> oriList = new List<int>();
            //价格
            List<int> endList = new List<int>();

            string[] strArr = paraStr.Split(';');
            for (int i = 0; i < strArr.Length; i++)
            {
                string[] strArr2 = strArr[i].Split('|');
                // Only the first piece goes to oriList, and each later piece adds strArr2[1] to
                // endList, so the two lists line up by index only when every segment holds exactly
                // one '|'.
                for (int j = 0; j < strArr2.Length; j++)
                {
                    if (j == 0)
                    {
                        oriList.Add(GameUtil.IntParse(strArr2[0]));
                    }
                    else
                    {
                        endList.Add(GameUtil.IntParse(strArr2[1]));
                    }
                }
                if (strArr[i] != string.Empty)
                {
                    IncreaseList.Add(strArr[i]);
                }
            }

            int idx = 0;
            for (int i = 0; i < oriList.Count; i++)
            {
                if (count < oriList[i])
                {
                    if (i == 0)
                    {
                        idx = 0;
                    }
                    else
                    {
                        idx = i - 1;
                    }
                    break;
                }
            }
            // This check runs after the loop and overrides the default idx of 0 when the count is
            // at or above the highest threshold.
            if (count >= oriList[oriList.Count-1])
            {
                idx = oriList.Count - 1;
            }
            return endList[idx];
        }
        return 0;
    }
}
