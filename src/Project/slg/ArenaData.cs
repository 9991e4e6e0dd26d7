/*
 * Holds the client-side arena state. ArenaVo pairs a stage id and progress state with its config
 * row. ArenaData, a singleton obtained from DataManager, keeps stages grouped by chapter, the
 * current chapter's six box tasks, and red-point flags for chapters 1 to 12. UpdateArena(chapter)
 * derives each stage's state from the role's last unlocked stage and level, then fires
 * UpdateArenaDelegate. The box methods, driven by server replies, rebuild or patch the box list,
 * recompute the red point for curChapterId and fire their delegates. Ids follow 500000 + chapter *
 * 1000 + slot, which GetChapterTypeBySceneID reverses.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 竞技场战役数据模型
/// </summary>
public class ArenaVo
{
    /// <summary>
    /// 关卡id
    /// </summary>
    public int id;

    /// <summary>
    /// 关卡状态
    /// </summary>
    public ArenaTaskProgressState state;

    /// <summary>
    /// Callers check this for null before reading it.
    /// </summary>
    public InstanceMainTaskConfigVo configVo;


    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="id">关卡id</param>
    /// <param name="state">关卡状态</param>
    public ArenaVo(int id, ArenaTaskProgressState state)
    {
        this.id = id;
        this.state = state;
        Init();
    }

    /// <summary>
    /// Reads the config row for the current id again; UpdateInfo reaches the same lookup.
    /// </summary>
    public void Init()
    {
        configVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(id);
    }

    public void UpdateInfo()
    {
        Init();
    }
}

public class ArenaData : BaseData
{
    /// <summary>
    /// Fired with the chapter id after UpdateArena(int) has rewritten that chapter's stage states.
    /// </summary>
    public System.Action<int> UpdateArenaDelegate;
    /// <summary>
    /// Fired with the chapter id after either UpdateBoxProgressState overload has changed
    /// curChapterBoxStateList.
    /// </summary>
    public System.Action<int> UpdateBoxProgressStateDelegate;
    public System.Action UpdateRedPointDelegate;
    //每关卡信息集合以章ID为索引便于查找
    public Dictionary<int, Dictionary<int, ArenaVo>> dicChapterArenaType = new Dictionary<int, Dictionary<int, ArenaVo>>();
    //玩家当前章
    public int curChapterId = 0;

    /// <summary>
    /// Red-point flag per chapter, with keys 1 to 12 as filled by InitRedPointData;
    /// UpdateRedPointData only changes the entry for curChapterId.
    /// </summary>
    public Dictionary<int, bool> dicShowRedPointState = new Dictionary<int, bool>();
    //玩家当前章宝箱存储信息
    public List<TaskMessageVo> curChapterBoxStateList = new List<TaskMessageVo>();

    /// <summary>
    /// Counts the six local box entries that server data replaced in the list overload of
    /// UpdateBoxProgressState; the single-task overload leaves it unchanged.
    /// </summary>
    public int boxNumHasProgress = 0;
    //玩家最后点击的历练挑战关卡信息
    public ArenaVo curClickArenaVo = null;

    public static ArenaData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<ArenaData>();
        }
    }
    /// <summary>
    /// Drops every delegate subscriber, so handlers registered before a reset are no longer called.
    /// </summary>
    public override void Reset()
    {
        UpdateArenaDelegate = null;
        UpdateBoxProgressStateDelegate = null;
        curChapterId = 0;
        boxNumHasProgress = 0;
        curClickArenaVo = null;
        dicChapterArenaType.Clear();
        curChapterBoxStateList.Clear();
        dicShowRedPointState.Clear();
        UpdateRedPointDelegate = null;
    }
    /// <summary>
    /// 获取擂台开启箱子进度状态请求
    /// </summary>
    /// <param name="chapter">请求章节</param>
    public void SendGetDupMainTaskInfoReq(int chapter)
    {
        GetDupMainTaskInfoReqSendVo vo = new GetDupMainTaskInfoReqSendVo();
        vo.chapter = chapter;
        NetManager.Ins.SendSocket(vo);
    }


    /// <summary>
    /// 领取奖励请求
    /// </summary>
    /// <param name="mainTaskId">领取的箱子id</param>
    public void SendReceiveDupMainTaskRewardReq(int mainTaskId)
    {
        ReceiveDupMainTaskRewardReqSendVo vo = new ReceiveDupMainTaskRewardReqSendVo();

        vo.mainTaskId = mainTaskId;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// Rebuilds the flags from scratch: chapters 1 to 12 start false, then each listed chapter is
    /// set true. An id outside 1..12 is only logged, and a duplicate just sets true again.
    /// </summary>
    public void InitRedPointData(List<int> hasRedChapterIdList)
    {
        dicShowRedPointState.Clear();
        for (int i = 1; i <= 12; i++)
        {
            dicShowRedPointState.Add(i, false);
        }
        for (int i = 0; i < hasRedChapterIdList.Count; i++)
        {
            if (dicShowRedPointState.ContainsKey(hasRedChapterIdList[i]))
            {
                dicShowRedPointState[hasRedChapterIdList[i]] = true;
            }
            else
            {
                LogUtil.Log_chq("擂台红点章节出错id：" + hasRedChapterIdList[i]);
            }
        }
    }
    /// <summary>
    /// Recomputes only curChapterId's flag: it is true when any box has progress != 0 and
    /// receiveProgress == 0, else false. If curChapterId is not a key (for example 0 after Reset),
    /// no flag changes but the delegate still fires.
    /// </summary>
    public void UpdateRedPointData()
    {
        if (dicShowRedPointState.ContainsKey(curChapterId))
        {
            dicShowRedPointState[curChapterId] = false;
        }
        for (int i = 0; i < curChapterBoxStateList.Count; i++)
        {
            if (curChapterBoxStateList[i].progress != 0 && curChapterBoxStateList[i].receiveProgress == 0)
            {
                if (dicShowRedPointState.ContainsKey(curChapterId))
                {
                    dicShowRedPointState[curChapterId] = true;
                    break;
                }
            }
        }
        if (UpdateRedPointDelegate != null)
        {
            UpdateRedPointDelegate();
        }
    }
    //判断任意章节宝箱奖励活动标识
    public bool CheckCanOpenBox()
    {
        bool state = false;
        foreach(var item in dicShowRedPointState.Values)
        {
            if (item)
            {
                state = true;
                break;
            }
        }
        return state;
    }
    /// <summary>
    /// 更新章节关卡列表队列
    /// </summary>
    /// <param name="chapterID">改变的章节ID</param>
    public void UpdateArena(int chapterID)
    {
        // The target stage is the nextid of the role's last unlocked stage; with nothing unlocked
        // it is 501001, which under the id scheme is chapter 1, slot 1.
        int id = 0; 
        //获取当前待挑战的关卡
        if(RoleData.Ins.GetCurRole().lastUnlockMainTaskId == 0)
        {
            id = 501001;
        }
        else
        {
            InstanceMainTaskConfigVo configVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(RoleData.Ins.GetCurRole().lastUnlockMainTaskId);
            if (configVo != null)
            {
                id = configVo.nextid;
            }
        }
        
        // A zero id means the last unlocked stage has no config row or its nextid is 0; then no
        // state changes and UpdateArenaDelegate does not fire.
        if (id == 0)
        {
            return;
        }
        List<InstanceMainTaskConfigVo> voList = GetConfigListByChapterType(chapterID);

        // Stages are ordered by id, so every id below the target is Pass, and a chapter lying
        // wholly before the target is all Pass. The target and later stages are open or closed by
        // role level, and the WithCur states mark the target itself. For example, target 502003
        // makes 502001 and 502002 Pass, and makes 502003 NoPassOpenWithCur when the level meets
        // its openlevel.
        for (int i = 0; i < voList.Count; i++)
        {
            if (id > voList[i].id)
            {
                UpdateArena(voList[i].id, ArenaTaskProgressState.Pass);
            }
            else
            {
                // With no current role, the target and later stages keep their previous state.
                if (RoleData.Ins.GetCurRole() != null)
                {
                    if (RoleData.Ins.GetCurRole().level >= voList[i].openlevel)
                    {
                        if (voList[i].id == id)
                        {
                            UpdateArena(voList[i].id, ArenaTaskProgressState.NoPassOpenWithCur);
                        }
                        else
                        {
                            UpdateArena(voList[i].id, ArenaTaskProgressState.NoPassOpen);
                        }
                    }
                    else
                    {
                        if (voList[i].id == id)
                        {
                            UpdateArena(voList[i].id, ArenaTaskProgressState.NoPassNoOpenWithCur);
                        }
                        else
                        {
                            UpdateArena(voList[i].id, ArenaTaskProgressState.NoPassNoOpen);
                        }
                    }
                }
            }
        }

        if (UpdateArenaDelegate != null)
        {
            UpdateArenaDelegate(chapterID);
        }

    }

    /// <summary>
    /// 根据关卡id更新关卡状态
    /// </summary>
    /// <param name="id">关卡id</param>
    /// <param name="state">改变的状态</param>
    public ArenaVo UpdateArena(int id, ArenaTaskProgressState state)
    {
        if (id != 0)
        {
            int chapterType = GetChapterTypeBySceneID(id);

            if (dicChapterArenaType.ContainsKey(chapterType))
            {
                if (dicChapterArenaType[chapterType].ContainsKey(id))
                {
                    dicChapterArenaType[chapterType][id].state = state;
                }
                else
                {
                    ArenaVo vo = new ArenaVo(id, state);

                    dicChapterArenaType[chapterType].Add(id, vo);
                }
            }
            else
            {
                Dictionary<int, ArenaVo> dic = new Dictionary<int, ArenaVo>();

                ArenaVo vo = new ArenaVo(id, state);

                dic.Add(id, vo);

                dicChapterArenaType.Add(chapterType, dic);
            }

            return dicChapterArenaType[chapterType][id];
        }

        return null;
    }

    /// <summary>
    /// 通过合法关卡id获取章节
    /// </summary>
    /// <param name="sceneID">关卡ID</param>
    /// <returns></returns>
    public int GetChapterTypeBySceneID(int sceneID)
    {
        // Integer division drops the slot, and the modulo drops the 500 prefix: 503004 / 1000 =
        // 503, then 503 % 500 = 3. Ids not built as 500000 + chapter * 1000 + slot give unrelated
        // values.
        int chapterType = sceneID / 1000 % 500;
        return chapterType;
    }

    /// <summary>
    /// 通过章节类型获取配置中的配置集(工具方法)
    /// </summary>
    /// <param name="chapterType">章节ID</param>
    /// <returns></returns>
    public List<InstanceMainTaskConfigVo> GetConfigListByChapterType(int chapterType)
    {
        List<InstanceMainTaskConfigVo> voList = new List<InstanceMainTaskConfigVo>();
        // Only chapters 1 to 12 are looked up; any other value returns an empty list after
        // logging. Slots 1 to 6 are probed (chapter 2 reads 502001..502006), and missing rows are
        // logged and skipped, so the list can be shorter than six.
        if(chapterType <= 12 && chapterType >= 1)
        {
            for (int j = 1; j <= 6; j++)
            {
                int curId = 500000 + chapterType * 1000 + j;
                InstanceMainTaskConfigVo vo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(curId);
                if (vo != null)
                {
                    voList.Add(vo);
                }
                else
                {
                    LogUtil.Log_chq("找不到擂台表格关卡id" + curId);
                }
            }
        }
        else
        {
            LogUtil.Log_chq("不存在该擂台章节" + chapterType);
        }
        

        return voList;
    }
    /// <summary>
    /// 更新关卡宝箱进度任务
    /// </summary>
    /// <param name="boxStateList"></param>
    /// <param name="chapterID">章节ID</param>
    public void UpdateBoxProgressState(List<TaskMessageVo> boxStateList, int chapterID)
    {
        // Rebuilds the list as six placeholder tasks for chapterID's slots 1..6; each server task
        // whose id matches replaces its placeholder and adds to boxNumHasProgress. Server tasks
        // with other ids are dropped, and a null list leaves all six placeholders.
        curChapterBoxStateList.Clear();
        boxNumHasProgress = 0;
        for (int i = 1; i <= 6; i++)
        {
            int taskId = 500000 + chapterID * 1000 + i;
            TaskMessageVo task = new TaskMessageVo();
            task.Init(taskId);
            curChapterBoxStateList.Add(task);
        }
        if (boxStateList != null)
        {
            for (int i = 0; i < boxStateList.Count; i++)
            {
                for (int j = 0; j < curChapterBoxStateList.Count; j++)
                {
                    if (curChapterBoxStateList[j].taskId == boxStateList[i].taskId)
                    {
                        curChapterBoxStateList[j] = boxStateList[i];
                        boxNumHasProgress++;
                    }
                }
            }
        }
        // The flag recomputed is curChapterId's, not chapterID's. UpdateRedPointData also invokes
        // UpdateRedPointDelegate, so this overload notifies red-point subscribers twice.
        UpdateRedPointData();
        if (UpdateRedPointDelegate != null)
        {
            UpdateRedPointDelegate();
        }
        if (UpdateBoxProgressStateDelegate != null)
        {
            UpdateBoxProgressStateDelegate(chapterID);
        }
    }

    /// <summary>
    /// Patches one task in place by id without rebuilding. A null boxState, or one not among the
    /// current six, leaves the list as it was, but the red point and the delegate still run.
    /// </summary>
    public void UpdateBoxProgressState(TaskMessageVo boxState, int chapterID)
    {
        if (boxState != null)
        {
            if(curChapterBoxStateList != null)
            {
                for (int i = 0; i < curChapterBoxStateList.Count; i++)
                {
                    if (curChapterBoxStateList[i].taskId == boxState.taskId)
                    {
                        curChapterBoxStateList[i] = boxState;
                    }
                }
            }
        }
        UpdateRedPointData();
        if (UpdateBoxProgressStateDelegate != null)
        {
            UpdateBoxProgressStateDelegate(chapterID);
        }
    }
    /// <summary>
    /// 返回箱子进度信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TaskMessageVo GetBoxTaskDateByTaskID(int id)
    {
        // Searches only the current chapter's six box tasks, so an id from another chapter returns
        // null.
        for (int i = 0; i < curChapterBoxStateList.Count; i++)
        {
            if (curChapterBoxStateList[i].taskId == id)
            {
                return curChapterBoxStateList[i];
            }
        }
        return null;
    }
}
