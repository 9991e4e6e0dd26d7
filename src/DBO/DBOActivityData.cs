/*
 * Holds the server-driven activities on the client and routes their updates. DBOActVo wraps one
 * activity's config message and task messages, ActTaskVo ties one task to its reward config, and
 * DBOActivityData keeps activities in a dictionary keyed by activity id. Activities enter through
 * UpdateActivity or AddActivity, and task lists arrive later through UpdateActivityTasks or
 * UpdateActivityTask. Updates are dispatched by uiType: 0 goes to the handler for its actType,
 * other values go to the public delegates.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One activity: its latest config message, the task messages last received for it, and a free-form
/// otherData string.
/// </summary>
public class DBOActVo : BaseActVo
{
    public DBOActivityInfoMessageVo messageVo;
    /// <summary>
    /// Stays null until UpdateActivityTasks stores a list, and every lookup below iterates it
    /// without a null check.
    /// </summary>
    public List<TaskMessageVo> tasks;//活动任务列表
    public string otherData;                //活动其他数据

    /// <summary>
    /// Construction already registers the activity with ActivityData through Init.
    /// </summary>
    public DBOActVo(int id, DBOActivityInfoMessageVo activityInfoMessageVo)
    {
        this.actId = id;
        messageVo = activityInfoMessageVo;
        Init();
    }

    /// <summary>
    /// 寻找活动任务IDTable的索引
    /// </summary>
    /// <param name="taskId">任务ID</param>
    /// <returns>索引未找到返回-1</returns>
    public int GetTaskIndexByID(int taskId)
    {
        // Linear scan that returns the first matching position; a duplicate task id is never
        // reached.
        for (int i = 0; i < this.tasks.Count; i++)
        {
            if (this.tasks[i].taskId == taskId)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 是否有指定的任务
    /// </summary>
    public bool IsHadTaskIndex(int taskId)
    {
        // Same scan as GetTaskIndexByID, reporting only whether a match exists.
        for (int i = 0; i < this.tasks.Count; i++)
        {
            if (this.tasks[i].taskId == taskId)
            {
                return true;
            }
        }
        return false;
    }

    public override void Init()
    {
        // The server's integer actType is cast straight to ActivityType, so an unknown number
        // becomes an unnamed enum value rather than an error.
        this.type = (ActivityType)(messageVo.actType);
        ActivityData.Ins.Add(this.actId, this);
    }

    /// <summary>
    /// Orders higher priority first, then lower id first: priorities 5 and 3 put the 5 ahead, and
    /// with equal priority ids 7 and 9 put 7 ahead. GetOperationActivityList relies on this through
    /// List.Sort. A null argument throws, and any object that is not a DBOActVo throws on the cast.
    /// </summary>
    public override int CompareTo(object obj)
    {
        if (obj == null)
        {
            throw new NotImplementedException();
        }

        DBOActVo actVo = (DBOActVo)obj;
        if (this.messageVo.priority < actVo.messageVo.priority)
        {
            return 1;
        }
        else if (this.messageVo.priority > actVo.messageVo.priority)
        {
            return -1;
        }
        else
        {
            if (this.messageVo.id > actVo.messageVo.id)
            {
                return 1;
            }
            else if (this.messageVo.id < actVo.messageVo.id)
            {
                return -1;
            }
            return 0;
        }
    }
}

/// <summary>
/// Pairs one task message with the reward config of the same task id from its activity's config,
/// and sorts by ascending taskId.
/// </summary>
public class ActTaskVo : IComparable
{
    public int taskId;
    public int activityId;
    public TaskMessageVo messageVo;
    public RewardConfigMessageVo rewardConfigVo;

    public ActTaskVo(int id, TaskMessageVo taskMessageVo, int activityID)
    {
        this.taskId = id;
        this.activityId = activityID;
        this.messageVo = taskMessageVo;
        Init();
    }

    public void Init()
    {
        // Works only once the activity is stored in DBOActivityData; otherwise rewardConfigVo
        // keeps its previous value, which is null on construction.
        DBOActVo actVo = DBOActivityData.Ins.GetActivity(this.activityId);
        if (actVo != null && actVo.messageVo != null)
        {
            List<RewardConfigMessageVo> rewardConfigs = actVo.messageVo.rewardConfigs;
            for (int i = 0; i < rewardConfigs.Count; i++)
            {
                // The loop does not stop on a match, so if several configs share the task id the
                // last one wins.
                if (this.taskId == rewardConfigs[i].taskId)
                {
                    this.rewardConfigVo = actVo.messageVo.rewardConfigs[i];
                }
            }
        }
    }

    /// <summary>
    /// Call after the activity's config message changes, so the task picks up the new reward
    /// config.
    /// </summary>
    public void UpdateInfo()
    {
        Init();
    }

    public int CompareTo(object obj)
    {
        if (obj == null)
        {
            throw new NotImplementedException();
        }

        ActTaskVo actVo = (ActTaskVo)obj;
        if (this.taskId > actVo.taskId)
        {
            return 1;
        }
        else if (this.taskId < actVo.taskId)
        {
            return -1;
        }

        return 0;
    }
}

public class DBOActivityData : BaseData
{
    /// <summary>
    /// Subscribers are invoked with no error handling and are all cleared by Reset; uiType 1 and 6
    /// share updateAccumulateActivityTaskDelegate.
    /// </summary>
    public Action<ActivityType> updateMenuActivityDelegate;
    public Action<int, List<TaskMessageVo>> updateAccumulateActivityTaskDelegate;
    public Action<int> updateRepeatTopUpActivityDelegate;
    public Action<int, List<TaskMessageVo>> updateKeepActivityTaskDelegate;
    public Action<int, List<TaskMessageVo>> updateShopActivityTaskDelegate;
    
    //活动信息
    private Dictionary<int, DBOActVo> dicActivityInfo_Vo = new Dictionary<int, DBOActVo>();

    public DBOActivityData()
    {
    }

    /// <summary>
    /// Fetched from DataManager on each access rather than cached here.
    /// </summary>
    public static DBOActivityData Ins
    {
        get { return DataManager.Ins.GetBaseData<DBOActivityData>(); }
    }

    public override void Reset()
    {
        dicActivityInfo_Vo.Clear();
        updateMenuActivityDelegate = null;
        updateAccumulateActivityTaskDelegate = null;
        updateRepeatTopUpActivityDelegate = null;
        updateKeepActivityTaskDelegate = null;
        updateShopActivityTaskDelegate = null;
    }

    /// <summary>
    /// Only known ids are updated; the config message is replaced while the stored task list is
    /// kept. uiType 0 refreshes SevenSign or FirstChargeReward, and any other uiType reopens
    /// ActivityMediator, but only if it is already open.
    /// </summary>
    public void UpdateActivityConfig(DBOActivityInfoMessageVo messageVo)
    {
        if (this.dicActivityInfo_Vo.ContainsKey(messageVo.id))
        {
            this.dicActivityInfo_Vo[messageVo.id].messageVo = messageVo;

            if(this.dicActivityInfo_Vo[messageVo.id].messageVo.uiType == 0)
            {
                if (this.dicActivityInfo_Vo[messageVo.id].messageVo.actType == (int)ActivityType.SevenSign)
                {
                    //更新七日签到UI
                    SignData.Ins.UpdateSign(this.dicActivityInfo_Vo[messageVo.id].tasks);
                }
                else if (this.dicActivityInfo_Vo[messageVo.id].messageVo.actType == (int)ActivityType.FirstChargeReward)
                {
                    //更新首充豪礼UI
                    MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().RefreshActivityTagsListUI();
                }
            }
            else
            {
                //其他活动的状态
                if (MediatorManager.Ins.GetBaseMediator<ActivityMediator>().IsOpen)
                {
                    // Calling Open on an already open mediator is how the activity view redraws
                    // here.
                    MediatorManager.Ins.GetBaseMediator<ActivityMediator>().Open();
                }
            }
        }
    }

    /// <summary>
    /// Unlike the batch UpdateActivity, this passes isInit false, so a task request is sent for the
    /// new activity before the menu delegate runs.
    /// </summary>
    public void AddActivity(DBOActivityInfoMessageVo messageVo)
    {
        if (messageVo != null)
        {
            //更新或者添加活动数据
            UpdateActivity(messageVo, false);
        }

        //添加活动菜单项和用户界面
        if (messageVo != null && this.updateMenuActivityDelegate != null)
        {
            this.updateMenuActivityDelegate((ActivityType)messageVo.actType);
        }
    }

    public void RemoveActivity(int activityId)
    {
        if (this.dicActivityInfo_Vo.ContainsKey(activityId))
        {
            // The entry is found by activityId but removed by its message's id; both are the same
            // key when it was stored through UpdateActivity.
            DBOActVo actVo = this.dicActivityInfo_Vo[activityId];
            if(actVo != null)
            {
                DBOActivityInfoMessageVo messageVo = actVo.messageVo;
                if(messageVo != null)
                {
                    if (this.dicActivityInfo_Vo.ContainsKey(messageVo.id))
                    {
                        this.dicActivityInfo_Vo.Remove(messageVo.id);
                        ActivityData.Ins.remove(messageVo.id);
                    }

                    // uiType 0 closes the actType's own mediator and refreshes that menu entry.
                    // Any other uiType closes ActivityMediator and notifies the menu with
                    // SingleRechargeWithDay, whatever the removed activity's actual type.
                    if(messageVo.uiType == 0)
                    {
                        if(messageVo.actType == (int)ActivityType.SevenSign)
                        {
                            //关闭七日签到活动界面
                            if (MediatorManager.Ins.GetBaseMediator<SignMediator>().IsOpen)
                            {
                                MediatorManager.Ins.GetBaseMediator<SignMediator>().Close();
                            }

                            if (this.updateMenuActivityDelegate != null)
                            {
                                this.updateMenuActivityDelegate(ActivityType.SevenSign);
                            }
                        }
                        else if(messageVo.actType == (int)ActivityType.FirstChargeReward)
                        {
                            //关闭首充豪礼活动界面
                            if (MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().IsOpen)
                            {
                                MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().Close();
                            }
                            //刷新首充红点
                            MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshFirstPayRedPointShow();

                            if (this.updateMenuActivityDelegate != null)
                            {
                                this.updateMenuActivityDelegate(ActivityType.FirstChargeReward);
                            }
                        }
                        else if(messageVo.actType == (int)ActivityType.Questionnaire)
                        {
                            if (MediatorManager.Ins.GetBaseMediator<QuestionnaireMediator>().IsOpen)
                            {
                                MediatorManager.Ins.GetBaseMediator<QuestionnaireMediator>().Close();
                            }

                            if (this.updateMenuActivityDelegate != null)
                            {
                                this.updateMenuActivityDelegate(ActivityType.Questionnaire);
                            }
                        }
                        else if(messageVo.actType == (int)ActivityType.FaceBook)
                        {
                            if (MediatorManager.Ins.GetBaseMediator<FaceBookMediator>().IsOpen)
                            {
                                MediatorManager.Ins.GetBaseMediator<FaceBookMediator>().Close();
                            }

                            if (this.updateMenuActivityDelegate != null)
                            {
                                this.updateMenuActivityDelegate(ActivityType.FaceBook);
                            }
                        }
                    }
                    else
                    {
                        //关闭限时活动
                        if (MediatorManager.Ins.GetBaseMediator<ActivityMediator>().IsOpen)
                        {
                            MediatorManager.Ins.GetBaseMediator<ActivityMediator>().Close();
                        }

                        if (this.updateMenuActivityDelegate != null)
                        {
                            this.updateMenuActivityDelegate(ActivityType.SingleRechargeWithDay);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Initial batch: isInit true, so no task requests are sent here. FirstChargeReward is left out
    /// of the menu notification; UpdateOtherData notifies the menu for it later.
    /// </summary>
    public void UpdateActivity(List<DBOActivityInfoMessageVo> activityInfoList)
    {
        foreach (DBOActivityInfoMessageVo item in activityInfoList)
        {
            DBOActVo actVo = UpdateActivity(item, true);
            if(item.actType != (int)ActivityType.FirstChargeReward && this.updateMenuActivityDelegate != null)
            {
                this.updateMenuActivityDelegate((ActivityType)item.actType);
            }
        }
    }

    /// <summary>
    /// Returns null for a null message; otherwise returns the stored DBOActVo, either updated in
    /// place, keeping its tasks, or newly created.
    /// </summary>
    public DBOActVo UpdateActivity(DBOActivityInfoMessageVo activityMessageVo, bool isInit)
    {
        if (activityMessageVo == null)
        {
            return null;
        }

        int id = activityMessageVo.id;
        if (this.dicActivityInfo_Vo.ContainsKey(id))
        {
            this.dicActivityInfo_Vo[id].messageVo = activityMessageVo;
        }
        else
        {
            DBOActVo actVo = new DBOActVo(id, activityMessageVo);
            this.dicActivityInfo_Vo.Add(id, actVo);
            // The new activity is added to ActivityData here, in addition to the Add inside the
            // DBOActVo constructor.
            ActivityData.Ins.Add(id, actVo);
        }

        if (!isInit)
        {
            //发送活动任务请求
            ActivityData.Ins.SendGetActivityTasksReq(id);
        }

        return this.dicActivityInfo_Vo[id];
    }

    public void UpdateActivityTask(TaskMessageVo taskMessageVo, int activityId)
    {       
        int id = activityId;
        // A task whose id is not in the stored list is not appended, but is still passed to the
        // delegates below.
        if (this.dicActivityInfo_Vo.ContainsKey(id) && this.dicActivityInfo_Vo[id].messageVo != null && taskMessageVo != null)
        {
            int index = this.dicActivityInfo_Vo[id].GetTaskIndexByID(taskMessageVo.taskId);
            if (index != -1)
            {
                this.dicActivityInfo_Vo[id].tasks[index] = taskMessageVo;
            }

            List<TaskMessageVo> list = new List<TaskMessageVo>();
            list.Add(taskMessageVo);
            UpdateDelegate(activityId, list);
        }
    }

    /// <summary>
    /// 更新活动任务
    /// </summary>
    /// <param name="activityID">活动id</param>
    /// <param name="tasks">活动任务列表</param>
    /// <param name="isSend">true: 发送请求，false: 接受请求</param>
    public void UpdateActivityTasks(int activityID, List<TaskMessageVo> tasks, bool isSend)
    {
        // A non-empty list replaces the stored tasks. With isSend true, the uiType 0 handlers or
        // ActivityMediator are refreshed. With isSend false, the update goes through
        // UpdateDelegate. Unknown activity ids are ignored.
        if (this.dicActivityInfo_Vo.ContainsKey(activityID) && tasks != null && tasks.Count > 0)
        {
            this.dicActivityInfo_Vo[activityID].tasks = tasks;
            if (isSend)
            {
                if(this.dicActivityInfo_Vo[activityID].messageVo != null)
                {
                    if (this.dicActivityInfo_Vo[activityID].messageVo.uiType == 0)
                    {
                        if (this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.SevenSign)
                        {
                            SignData.Ins.UpdateSign(tasks);
                        }
                        else if (this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.FirstChargeReward)
                        {
                            MediatorManager.Ins.GetBaseMediator<FirstRechargeActivityMediator>().RefreshActivityTagsListUI();
                        }
                        else if (this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.Questionnaire)
                        {
                            // Questionnaire state follows the single task's receiveProgress: 0
                            // maps to None, 1 to SubmitState, 2 to GetRewardState. Any other count
                            // or value leaves the state unchanged.
                            if (tasks.Count == 1)
                            {
                                if (tasks[0].receiveProgress == 0)
                                {
                                    QuestionnaireData.Ins.UpdateQuestionnaireVo(activityID, null, QuestionnaireState.None);
                                }
                                else if (tasks[0].receiveProgress == 1)
                                {
                                    QuestionnaireData.Ins.UpdateQuestionnaireVo(activityID, null, QuestionnaireState.SubmitState);
                                }
                                else if (tasks[0].receiveProgress == 2)
                                {
                                    QuestionnaireData.Ins.UpdateQuestionnaireVo(activityID, null, QuestionnaireState.GetRewardState);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (MediatorManager.Ins.GetBaseMediator<ActivityMediator>().IsOpen)
                        {
                            MediatorManager.Ins.GetBaseMediator<ActivityMediator>().Open();
                        }
                    }
                }
            }
            else
            {
                UpdateDelegate(activityID, tasks);
            }
        }
        else if (this.dicActivityInfo_Vo.ContainsKey(activityID))
        {
            // An empty list rebuilds the stored tasks as fresh messages, one per task id known to
            // ActivityMediator; the delegates below still receive the empty list, not these
            // rebuilt messages.
            if (tasks != null && tasks.Count == 0)
            {
                //将全部未完成的任务状态显示出来
                List<TaskMessageVo> messageVoList = new List<TaskMessageVo>();
                List<ActTaskVo> taskVoList = MediatorManager.Ins.GetBaseMediator<ActivityMediator>().GetActivityTaskList(activityID);
                for (int i = 0; i < taskVoList.Count; i++)
                {
                    TaskMessageVo messageVo = new TaskMessageVo();
                    messageVo.Init(taskVoList[i].taskId);
                    messageVoList.Add(messageVo);
                }
                DBOActVo actVo = GetActivity(activityID);
                if (actVo != null)
                {
                    actVo.tasks = messageVoList;
                }
            }
            UpdateDelegate(activityID, tasks);
        }
    }

    /// <summary>
    /// Routes a task update by uiType. uiType 0 goes to the actType's own data (SevenSign,
    /// FirstChargeReward, Questionnaire). Types 1, 3, 4 and 6 go to their delegates and then
    /// refresh the menu red point. Type 2 goes only to the shop delegate, with no red-point
    /// refresh.
    /// </summary>
    private void UpdateDelegate(int activityID, List<TaskMessageVo> tasks)
    {
        if (this.dicActivityInfo_Vo.ContainsKey(activityID) && this.dicActivityInfo_Vo[activityID].messageVo != null)
        {
            int uiType = this.dicActivityInfo_Vo[activityID].messageVo.uiType;
            if (uiType == 0)
            {
                if (this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.SevenSign)
                {
                    SignData.Ins.UpdateSign(tasks);                  
                    // SignMediator is closed once every sorted sign task that has a message
                    // reports receiveProgress 2; an empty sorted list also counts as all done.
                    bool isAllAccChargeOver = true;
                    List<ActTaskVo> taskVoList = SignData.Ins.GetSignSortedList();
                    for (int i = 0; i < taskVoList.Count; i++)
                    {
                        if (taskVoList[i].messageVo != null && taskVoList[i].messageVo.receiveProgress != 2)
                        {
                            isAllAccChargeOver = false;
                            break;
                        }
                    }
                    
                    if (isAllAccChargeOver)
                    {
                        DBOActVo vo = GetActivityByActType(ActivityType.SevenSign);
                        if(vo != null && this.dicActivityInfo_Vo.ContainsKey(vo.actId))
                        {
                            MediatorManager.Ins.GetBaseMediator<SignMediator>().Close();
                        }
                    }
                }
                else if (this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.FirstChargeReward)
                {
                    FirstRechargeActivityData.Ins.UpdateFirstRecharge(tasks);
                }
                else if(this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.Questionnaire)
                {
                    //问卷调查
                    if (tasks.Count == 1)
                    {
                        if(tasks[0].receiveProgress == 0)
                        {
                            QuestionnaireData.Ins.UpdateQuestionnaireVo(activityID, null, QuestionnaireState.None);
                        }
                        else if(tasks[0].receiveProgress == 1)
                        {
                            QuestionnaireData.Ins.UpdateQuestionnaireVo(activityID, null, QuestionnaireState.SubmitState);
                        }
                        else if(tasks[0].receiveProgress == 2)
                        {
                            QuestionnaireData.Ins.UpdateQuestionnaireVo(activityID, null, QuestionnaireState.GetRewardState);
                        }
                    }
                }
            }
            else if (uiType == 1)
            {
                //更新累计充值
                if (this.updateAccumulateActivityTaskDelegate != null)
                {
                    this.updateAccumulateActivityTaskDelegate(activityID, tasks);
                }
                //刷新活动菜单红点
                MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshActivityRedPointShow();
            }
            else if (uiType == 3)
            {
                if (this.updateRepeatTopUpActivityDelegate != null)
                {
                    this.updateRepeatTopUpActivityDelegate(activityID);
                }

                //刷新活动菜单红点
                MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshActivityRedPointShow();
            }
            else if (uiType == 4)
            {
                //更新持续充值
                if (this.updateKeepActivityTaskDelegate != null)
                {
                    this.updateKeepActivityTaskDelegate(activityID, tasks);
                }
                //刷新活动菜单红点
                MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshActivityRedPointShow();
            }
            else if (uiType == 2)
            {
                //更新宝箱商店
                if (this.updateShopActivityTaskDelegate != null)
                {
                    this.updateShopActivityTaskDelegate(activityID, tasks);
                }
            }
            else if(uiType == 6)
            {
                //兑换 更新累计充值
                if (this.updateAccumulateActivityTaskDelegate != null)
                {
                    this.updateAccumulateActivityTaskDelegate(activityID, tasks);
                }
                //刷新活动菜单红点
                MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshActivityRedPointShow();
            }
        }
    }

    /// <summary>
    /// Stores otherData for a known activity. Only FirstChargeReward forwards it to
    /// FirstRechargeActivityData, and only FirstChargeReward and SevenSign notify the menu
    /// delegate.
    /// </summary>
    public void UpdateOtherData(int activityID, string otherData)
    {
        DBOActVo actVo = GetActivity(activityID);
        if (actVo != null && this.dicActivityInfo_Vo.ContainsKey(activityID) && this.dicActivityInfo_Vo[activityID].messageVo != null)
        {
            actVo.otherData = otherData;
            if (this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.FirstChargeReward)
            {
                FirstRechargeActivityData.Ins.UpdateActivityOtherData(activityID, otherData);
                if (this.updateMenuActivityDelegate != null)
                {
                    this.updateMenuActivityDelegate(ActivityType.FirstChargeReward);
                }
            }
            else if (this.dicActivityInfo_Vo[activityID].messageVo.actType == (int)ActivityType.SevenSign)
            {
                if (this.updateMenuActivityDelegate != null)
                {
                    this.updateMenuActivityDelegate(ActivityType.SevenSign);
                }
            }
        }
    }

    /// <summary>
    /// 获取某活动
    /// </summary>
    /// <param name="activityID"></param>
    public DBOActVo GetActivity(int activityID)
    {
        // A miss writes a log line and returns null, so callers must check the result.
        if (this.dicActivityInfo_Vo.ContainsKey(activityID))
        {
            return this.dicActivityInfo_Vo[activityID];
        }

        LogUtil.Log_sl("GetAct Error : " + activityID);
        return null;
    }

    /// <summary>
    /// 获取所有活动列表
    /// </summary>
    /// <returns></returns>
    public List<DBOActVo> GetActivityList()
    {
        // Returns a new list, so callers can change it without touching the dictionary; the order
        // follows dictionary enumeration.
        List<DBOActVo> tempList = new List<DBOActVo>();
        foreach (DBOActVo actVo in this.dicActivityInfo_Vo.Values)
        {
            tempList.Add(actVo);
        }
        return tempList;
    }

    /// <summary>
    /// 获取运营活动列表
    /// </summary>
    public List<DBOActVo> GetOperationActivityList()
    {
        // Leaves out uiType 0 activities and any activity without a message, then sorts the rest
        // with DBOActVo.CompareTo.
        List<DBOActVo> tempList = new List<DBOActVo>();
        foreach (DBOActVo actVo in this.dicActivityInfo_Vo.Values)
        {
            if (actVo.messageVo != null && actVo.messageVo.uiType != 0)
            {
                tempList.Add(actVo);
            }
        }
        tempList.Sort();
        return tempList;
    }

    /// <summary>
    /// Returns the first match in dictionary enumeration order, or null when no activity has that
    /// actType.
    /// </summary>
    public DBOActVo GetActivityByActType(ActivityType actType)
    {
        DBOActVo vo = null;
        foreach(DBOActVo actVo in this.dicActivityInfo_Vo.Values)
        {
            if(actVo != null && actVo.messageVo != null && actVo.messageVo.actType == (int)actType)
            {
                vo = actVo;
                break;
            }
        }
        return vo;
    }
}
