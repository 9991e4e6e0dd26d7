/*
 * Keeps the player's achievement and achievement-point progress next to the config tables, and
 * works out everything the achievement UI asks for from them. Login data arrives through
 * SetAchieveInfo, later pushes through UpdateAchieveInfo, which queues newly reached achievements
 * and opens the reach popup, and claim results through UpdateATask; each of these ends by firing
 * RefreshRedPoint. For types in speType_List, progress is read from a task's otherData string
 * keyed by config id instead of from its progress field. Every comparison with m_require goes
 * through GetSpecialTaskProgress, so both kinds of type are handled alike.
 */
using System;
using System.Collections.Generic;
public class AchieveData : BaseData
{
    public static AchieveData Ins
    {
        get
        {
            // Fetched from DataManager on each access, not cached here.
            return DataManager.Ins.GetBaseData<AchieveData>();
        }
    }

    /// <summary>
    /// 所有成就表数据
    /// </summary>
    public List<AchieveConfigVo> allAchieveConfigVo;
    /// <summary>
    /// 所有成就点表数据
    /// </summary>
    public List<AchievePointConfigVo> allPointConfigVo;
    /// <summary>
    /// 当前成就信息
    /// </summary>
    public List<TaskMessageVo> curAchiveTasks;
    /// <summary>
    /// 当前成就点信息
    /// </summary>
    public List<TaskMessageVo> curAchivePointTasks;
    /// <summary>
    /// 新达成的成就队列
    /// </summary>
    public Queue<BaseConfigVo> newAchieves;

    /// <summary>
    /// Fired at the end of SetAchieveInfo, UpdateAchieveInfo and UpdateATask; Reset drops all
    /// subscribers.
    /// </summary>
    public Action RefreshRedPoint;
    /// <summary>
    /// Raised by UpdateATask with the list type (1 achievement, 2 point) and the updated task,
    /// before RefreshRedPoint.
    /// </summary>
    public Action<int, TaskMessageVo> OnGetRewards;
    /// <summary>
    /// Scratch list that GetRedPointBelongList fills and returns, so a caller holds a list that the
    /// next call overwrites.
    /// </summary>
    List<int> showRedPointBelongList;
    /// <summary>
    /// Achievement types already judged in the current GetRedPointBelongList pass.
    /// </summary>
    List<int> checkPageList;
    /// <summary>
    /// Task types whose progress is kept per config id in otherData as "id|value;id|value" rather
    /// than as one progress number; see GetSpecialTaskProgress.
    /// </summary>
    List<int> speType_List;
    public AchieveData()
    {
        // All lists start empty, so the queries below can run before Init and before login data
        // arrives.
        allAchieveConfigVo = new List<AchieveConfigVo>();
        allPointConfigVo = new List<AchievePointConfigVo>();
        curAchiveTasks = new List<TaskMessageVo>();
        curAchivePointTasks = new List<TaskMessageVo>();
        newAchieves = new Queue<BaseConfigVo>();

        showRedPointBelongList = new List<int>();
        checkPageList = new List<int>();

        speType_List = new List<int>();
        speType_List.Add(2);//关卡FishMapConfig.ID
        speType_List.Add(4);//参与批斗次数（leader、councillor）
        speType_List.Add(6);//战力达成(type=<6,value>) 
        speType_List.Add(7);//战力提升(type=<7,value>)
        speType_List.Add(8);//派兵次数
        speType_List.Add(10);//横扫关
        speType_List.Add(11);//塔卡迷宫最高层
        speType_List.Add(16);//烛火快速放置 指定pathid的段数(type=<16,pathid,id>)
        speType_List.Add(25);//指定时长(congif.allSinglePvPTimes)内单次PVP  (type=<25,winConfig.allSinglePvPTimes,value>)
        speType_List.Add(27);//<27,materialExchange.caveId,materialExchange.itemId>
        speType_List.Add(28);//<28,openBoxCount,boxId>
        speType_List.Add(29);//<29, GlobalVars.spotUp,value>
        speType_List.Add(47);//<47,hall_loyal,level>
        speType_List.Add(57);//发起联盟商会贸易
    }

    public override void Init()
    {
        base.Init();
        // The config lists are replaced with ConfigManager's tables, and every query below walks
        // them in this order.
        allAchieveConfigVo = ConfigManager.Ins.GetList<AchieveConfigVo>();
        allPointConfigVo = ConfigManager.Ins.GetList<AchievePointConfigVo>();
    }

    public override void Reset()
    {
        // Clears both delegates; the config and task lists are left as they are.
        base.Reset();
        OnGetRewards = null;
        RefreshRedPoint = null;
    }

    /// <summary>
    /// 随登录返回当前任务信息
    /// </summary>
    /// <param name="achiveTasks"></param>
    /// <param name="achivePointTasks"></param>
    public void SetAchieveInfo(List<TaskMessageVo> achiveTasks, List<TaskMessageVo> achivePointTasks)
    {
        // A null argument keeps the previous list; a given list is stored by reference, not
        // copied.
        if (achiveTasks != null)
        {
            curAchiveTasks = achiveTasks;
        }

        if (achivePointTasks != null)
        {
            curAchivePointTasks = achivePointTasks;
        }
        if (RefreshRedPoint != null)
        {
            RefreshRedPoint();
        }
    }

    /// <summary>
    /// 更新当前成就信息
    /// </summary>
    /// <param name="type">1成就 2成就点</param>
    /// <param name="tasks"></param>
    public void UpdateAchieveInfo(int type, List<TaskMessageVo> tasks)
    {
        // For type 1, each incoming task replaces the stored task with the same taskId, or is
        // appended if none exists. tasks must not be null for either type.
        if (type == 1)
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                var newInfo = tasks[i];
                bool findSameType = false;
                for (int j = 0; j < curAchiveTasks.Count; j++)
                {
                    var curInfo = curAchiveTasks[j];
                    if (newInfo.taskId == curInfo.taskId)
                    {
                        //需求达成，显示成就飘窗
                        for (int t = 0; t < allAchieveConfigVo.Count; t++)
                        {
                            var cfg = allAchieveConfigVo[t];
                            bool locadConfig = false;
                            if (cfg.type == newInfo.taskId)
                            {
                                locadConfig = true;

                                // An achievement is queued only when this push moves its progress
                                // across m_require. E.g. with require 10, old 8 and new 12 queue
                                // it, but old 12 and new 15 do not, so each level is announced
                                // once.
                                long requireNum = cfg.m_require;
                                // For special types, the float overload reads otherData from
                                // curAchiveTasks, which still holds curInfo at this point. The
                                // replacement below must stay after these reads, or the old and
                                // new values would match.
                                float oldNum = GetSpecialTaskProgress(cfg.type, cfg.id, curInfo.progress);
                                float newNum = GetSpecialTaskProgress(cfg.type, cfg.id, newInfo);

                                if (oldNum < requireNum && newNum >= requireNum)
                                {
                                    LogUtil.Log_sl($"新成就：{cfg.type}   {cfg.id}");
                                    newAchieves.Enqueue(cfg);
                                }
                            }
                            else
                            {
                                if (locadConfig)
                                {
                                    break;
                                }
                            }
                        }

                        // Replaced in place, so the list keeps one entry per taskId.
                        curAchiveTasks[j] = newInfo;
                        findSameType = true;
                        break;
                    }
                }
                // First time this type is seen: there is no old value, so every level already at
                // or above m_require is queued. E.g. progress 30 against levels requiring 10, 20
                // and 50 queues the first two.
                if (!findSameType)
                {
                    for (int j = 0; j < allAchieveConfigVo.Count; j++)
                    {
                        AchieveConfigVo cfg = allAchieveConfigVo[j];
                        if (cfg.type == newInfo.taskId)
                        {
                            long requireNum = allAchieveConfigVo[j].m_require;

                            float newNum = GetSpecialTaskProgress(cfg.type, cfg.id, newInfo);

                            if (newNum >= requireNum)
                            {
                                newAchieves.Enqueue(allAchieveConfigVo[j]);
                            }
                        }
                    }
                    curAchiveTasks.Add(newInfo);
                }
            }

            // The queue is filled for the whole batch before the popup is asked to show, so one
            // call covers several new achievements.
            if (newAchieves.Count > 0)
            {
                MediatorManager.Ins.GetBaseMediator<AchieveReachMediator>().ShowAchieveReach();
            }
        }
        else if (type == 2)
        {
            // Point tasks are only replaced or appended; nothing is queued for the popup.
            for (int i = 0; i < tasks.Count; i++)
            {
                bool findSameType = false;
                for (int j = 0; j < curAchivePointTasks.Count; j++)
                {
                    if (tasks[i].taskId == curAchivePointTasks[j].taskId)
                    {
                        curAchivePointTasks[j] = tasks[i];
                        findSameType = true;
                        break;
                    }
                }
                if (!findSameType)
                {
                    curAchivePointTasks.Add(tasks[i]);
                }
            }
        }
        if (RefreshRedPoint != null)
        {
            RefreshRedPoint();
        }
    }

    /// <summary>
    /// 发送领取成就请求
    /// </summary>
    /// <param name="type">1成就 2成就点</param>
    /// <param name="taskID"></param>
    public void SendReceiveAchieveReq(int type, int taskID)
    {
        // Only sends the request; no local state changes here.
        ReciveAchiveRewardReq reciveAchiveRewardReq = new ReciveAchiveRewardReq();
        reciveAchiveRewardReq.type = type;
        reciveAchiveRewardReq.taskID = taskID;
        NetManager.Ins.SendSocket(reciveAchiveRewardReq);
    }

    public void UpdateATask(int type, TaskMessageVo task)
    {
        // Replaces the stored task with the same taskId in the list chosen by type. A task not yet
        // stored is not added, but OnGetRewards and RefreshRedPoint are still raised.
        if (type == 1)
        {
            for (int j = 0; j < curAchiveTasks.Count; j++)
            {
                if (task.taskId == curAchiveTasks[j].taskId)
                {
                    curAchiveTasks[j] = task;
                    break;
                }
            }
        }
        else if (type == 2)
        {
            for (int j = 0; j < curAchivePointTasks.Count; j++)
            {
                if (task.taskId == curAchivePointTasks[j].taskId)
                {
                    curAchivePointTasks[j] = task;
                    break;
                }
            }
        }

        if (OnGetRewards != null)
        {
            OnGetRewards(type, task);
        }

        if (RefreshRedPoint != null)
        {
            RefreshRedPoint();
        }
    }

    public List<int> GetRedPointBelongList()
    {
        // Collects the belong values (pages) that have a claimable achievement. For each type,
        // only the first config in list order whose id is above the task's receiveProgress is
        // judged. E.g. levels 501 (require 10) and 502 (require 50) with receiveProgress 501 and
        // progress 30: 501 is skipped, and 502 is judged and fails, so that type adds nothing.
        showRedPointBelongList.Clear();
        checkPageList.Clear();
        TaskMessageVo theTask;
        AchieveConfigVo theConfig;
        for (int i = 0; i < allAchieveConfigVo.Count; i++)
        {
            theConfig = allAchieveConfigVo[i];
            // Once a page is flagged or a type has been judged, later configs for it are skipped.
            if (!showRedPointBelongList.Contains(theConfig.belong) && !checkPageList.Contains(theConfig.type))
            {
                theTask = GetTaskMsgByType(theConfig.type);
                // A type with no stored task never gives a red point.
                if (theTask != null && theTask.receiveProgress < theConfig.id)
                {
                    checkPageList.Add(theConfig.type);
                    float newNum = GetSpecialTaskProgress(theConfig.type, theConfig.id, theTask.progress);

                    if (newNum >= theConfig.m_require)
                    {
                        showRedPointBelongList.Add(theConfig.belong);
                    }
                }
            }
        }
        return showRedPointBelongList;
    }

    public bool IsAchieveShowRedPoint()
    {
        // True when some point reward has a stored task that is unclaimed (receiveProgress <= 0)
        // and whose progress is at or above require; configs without a task never count.
        AchievePointConfigVo achievePointConfigVo = null;
        TaskMessageVo taskMessageVo = null;
        bool showRedPoint = false;
        for (int i = 0; i < allPointConfigVo.Count; i++)
        {
            showRedPoint = false;
            achievePointConfigVo = allPointConfigVo[i];
            for (int j = 0; j < curAchivePointTasks.Count; j++)
            {
                // Reset on each pass, so the variable is null after the loop when no task matches.
                taskMessageVo = null;
                if (curAchivePointTasks[j].taskId == achievePointConfigVo.id)
                {
                    taskMessageVo = curAchivePointTasks[j];
                    break;
                }
            }
            if (taskMessageVo != null)
            {
                showRedPoint = taskMessageVo.receiveProgress <= 0 && taskMessageVo.progress >= achievePointConfigVo.require;
            }
            if (showRedPoint)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsShowRedPointOnMenu()
    {
        // Menu badge: any page with a claimable achievement, or any claimable point reward.
        return GetRedPointBelongList().Count > 0 || IsAchieveShowRedPoint();
    }

    /// <summary>
    /// 按类型获取当前成就信息
    /// </summary>
    private TaskMessageVo GetTaskMsgByType(int type)
    {
        // Returns the first stored task whose taskId equals the type, or null.
        for (int i = 0; i < curAchiveTasks.Count; i++)
        {
            if (curAchiveTasks[i].taskId == type)
            {
                return curAchiveTasks[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 特殊类型 进度显示
    /// </summary>
    /// <param name="type"></param>
    /// <param name="taskID"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public float GetSpecialTaskProgress(int type, int taskID, float defaultValue)
    {
        // Special types ignore defaultValue and read the stored task's otherData. For otherData
        // "301|5;302|12" and taskID 302 the result is 12; an id with no entry gives 0. Other types
        // return defaultValue unchanged.
        if (speType_List.Contains(type))
        {
            for (int j = 0; j < curAchiveTasks.Count; j++)
            {
                if (curAchiveTasks[j].taskId == type)
                {
                    var otherDataArray = curAchiveTasks[j].otherData.Split(';');
                    for (int i = 0; i < otherDataArray.Length; i++)
                    {
                        var typeValue = otherDataArray[i].Split('|');                        
                        // The id is parsed as a float and compared with the int taskID, so "302"
                        // matches 302.
                        if (float.Parse(typeValue[0]) == taskID)
                        {
                            return float.Parse(typeValue[1]);
                        }
                    }
                }
            }
            return 0;
        }
        return defaultValue;
    }

    /// <summary>
    /// 特殊类型 进度显示
    /// </summary>
    /// <param name="type"></param>
    /// <param name="taskID"></param>
    /// <param name="taskMessageVo"></param>
    /// <returns></returns>
    public float GetSpecialTaskProgress(int type, int taskID, TaskMessageVo taskMessageVo)
    {
        // Same lookup as the overload above, but on the given task's otherData, which lets
        // UpdateAchieveInfo read a pushed task before storing it.
        if (speType_List.Contains(type))
        {
            var otherDataArray = taskMessageVo.otherData.Split(';');
            for (int i = 0; i < otherDataArray.Length; i++)
            {
                var typeValue = otherDataArray[i].Split('|');
                if (float.Parse(typeValue[0]) == taskID)
                {
                    return float.Parse(typeValue[1]);
                }
            }
            return 0;
        }
        return taskMessageVo.progress;
    }

    /// <summary>
    /// 是否所有成就达成
    /// </summary>
    /// <returns></returns>
    public bool IsCompleteAllAchieve()
    {
        // Every config row, at every level, must have a stored task of its type with progress at
        // or above m_require. The first miss returns false, and an empty config list gives true.
        AchieveConfigVo theConfigVo = null;
        TaskMessageVo theTaskMessageVo = null;
        float newNum = 0;
        for (int i = 0; i < allAchieveConfigVo.Count; i++)
        {
            theConfigVo = allAchieveConfigVo[i];
            theTaskMessageVo = GetTaskMsgByType(theConfigVo.type);
            if (theTaskMessageVo == null)
            {
                return false;
            }
            else
            {
                newNum = GetSpecialTaskProgress(theConfigVo.type, theConfigVo.id, theTaskMessageVo.progress);
                if (newNum < theConfigVo.m_require)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 数字显示
    /// </summary>
    /// <returns></returns>
    public string GetNumStr(float num)
    {
        // Shortens a number with 万 (10^4) and 亿 (10^8) units, chosen by the character count of its
        // plain string, and cuts digits rather than rounding. E.g. 12345 gives 1.2万, 10500 gives
        // 1万, 1234567 gives 123万 and 123456789 gives 1.2亿. Fewer than five characters return
        // num.ToString() unchanged.
        var str = ChangeDataToD(num.ToString());
        char[] chars = new char[str.Length];
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = str[i];
        }
        int str_Len = chars.Length;
        if (str_Len < 5)
        {
            return num.ToString();
        }
        else if (str_Len < 6)
        {
            if (chars[1] != '0')
            {
                return string.Format("{0}.{1}万", chars[0], chars[1]);
            }
            else
            {
                return chars[0] + "万";
            }
        }
        else if (str_Len < 7)
        {
            if (chars[2] != '0')
            {
                return string.Format("{0}{1}.{2}万", chars[0], chars[1], chars[2]);
            }
            else
            {
                return string.Format("{0}{1}万", chars[0], chars[1]);
            }
        }
        else if (str_Len < 8)
        {
            return string.Format("{0}{1}{2}万", chars[0], chars[1], chars[2]);
        }
        else if (str_Len < 9)
        {
            return string.Format("{0}{1}{2}{3}万", chars[0], chars[1], chars[2], chars[3]);
        }
        else
        {
            // All digits above the 亿 place, e.g. "12" for 1234567890; the digit after them becomes
            // the single decimal, giving 12.3亿.
            var num_WanYi = str.Substring(0, str_Len - 8);
            char num_QianWan = chars[str_Len - 8];
            if (num_QianWan != '0')
            {
                return string.Format("{0}.{1}亿", num_WanYi, num_QianWan);
            }
            else
            {
                return num_WanYi + "亿";
            }
        }
    }

    /// <summary>
    /// 转为正常的数字
    /// </summary>
    /// <returns></returns>
    string ChangeDataToD(string strData)
    {
        string newStrData = strData;
        if (strData.Contains("E"))
        {
            // Exponent forms such as "1.234568E+09" from float.ToString are parsed as decimal and
            // printed in full as "1234568000", so GetNumStr can count the digits.
            newStrData = Convert.ToDecimal(decimal.Parse(strData.ToString(), System.Globalization.NumberStyles.Float)).ToString();
        }
        return newStrData;
    }
}
