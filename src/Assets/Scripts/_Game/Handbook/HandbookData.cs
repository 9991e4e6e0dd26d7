/*
 * Keeps the player's handbook tasks received from the server, keyed by task id. It combines them
 * with configuration to build the general list and the reward list that the mediator shows. Every
 * stored update calls updateHandbookAwardDelegate, which the mediator uses to rebuild its reward
 * tab. The award list follows each reward chain from its first stage to the first stage not yet
 * claimed. The send methods only issue requests; the replies come back through the receive
 * handlers, which call UpdateTaskMessageVo.
 */
using System;
using System.Collections.Generic;

public class HandbookData : BaseData
{
    /// <summary>
    /// Raised after every stored task update; Reset clears it along with the tasks.
    /// </summary>
    public Action updateHandbookAwardDelegate;

    Dictionary<int, TaskMessageVo> dicTaskId_Vo = new Dictionary<int, TaskMessageVo>();

    public static HandbookData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<HandbookData>();
        }
    }

    public override void Reset()
    {
        dicTaskId_Vo.Clear();
        updateHandbookAwardDelegate = null;
    }

    public void UpdateTaskMessageVo(List<TaskMessageVo> taskMessageVoList)
    {
        // Each element goes through the single-item overload, so the delegate fires once per task
        // rather than once per list.
        foreach (TaskMessageVo item in taskMessageVoList)
        {
            UpdateTaskMessageVo(item);
        }
    }

    public TaskMessageVo UpdateTaskMessageVo(TaskMessageVo taskMessageVo)
    {
        // Null input returns null and fires nothing.
        if (taskMessageVo == null)
        {
            return null;
        }

        int key = taskMessageVo.taskId;
        // An existing non-null entry is merged through UpdateData and kept, so the returned object
        // is the stored instance and not always the argument. A null entry is replaced, and a new
        // id is added.
        if (dicTaskId_Vo.ContainsKey(key))
        {
            if (dicTaskId_Vo[key] != null)
            {
                dicTaskId_Vo[key].UpdateData(taskMessageVo);
            }
            else
            {
                dicTaskId_Vo[key] = taskMessageVo;
            }
        }
        else
        {
            dicTaskId_Vo.Add(key, taskMessageVo);
        }

        if (updateHandbookAwardDelegate != null)
        {
            updateHandbookAwardDelegate();
        }

        return dicTaskId_Vo[key];
    }

    public TaskMessageVo GetTaskMessageVo(int taskId)
    {
        if (dicTaskId_Vo.ContainsKey(taskId))
        {
            return dicTaskId_Vo[taskId];
        }
        return null;
    }

    public List<TaskMessageVo> GetTaskMessageVoList()
    {
        List<TaskMessageVo> dataList = new List<TaskMessageVo>();
        // Returns a new list, so callers can change it without touching the dictionary.
        dataList.AddRange(dicTaskId_Vo.Values);

        return dataList;
    }

    /// <summary>
    /// 获取武将图鉴
    /// </summary>
    public List<HandbookVo> GetHandbookList()
    {
        List<HandbookVo> dataList = new List<HandbookVo>();

        List<LeaderConfigVo> handbookLeaderConfigVoList = ConfigManager.Ins.GetList<LeaderConfigVo>();
        foreach (LeaderConfigVo leaderConfigVo in handbookLeaderConfigVoList)
        {
            // Only ids that are multiples of 100 and above 2100000 are used. The id divided by 100
            // is the key for the player's general, e.g. 2100500 looks up general 21005.
            if (leaderConfigVo.id % 100 == 0 && leaderConfigVo.id > 2100000)
            {
                if (leaderConfigVo.illustrations != 1) //不显示此武将在图鉴
                {
                    continue;
                }

                int generalConfigVoId = leaderConfigVo.id / 100;
                HandbookVo handbookVo = new HandbookVo();
                handbookVo.configVo = leaderConfigVo;
                // A null result is what the mediator shows as a general that is not recruited.
                handbookVo.messageVo = GeneralData.Ins.GetGeneralHandBook(generalConfigVoId);
                dataList.Add(handbookVo);
            }
        }
        return dataList;
    }

    /// <summary>
    /// 获取图鉴奖励
    /// </summary>
    /// <returns></returns>
    public List<HandbookAwardVo> GetHandbookAwardVoList()
    {
        List<HandbookAwardVo> dataList = new List<HandbookAwardVo>();

        List<HandbookConfigVo> handbookConfigVoList = ConfigManager.Ins.GetList<HandbookConfigVo>();
        foreach (HandbookConfigVo handbookConfigVo in handbookConfigVoList)
        {
            // Chains start at ids whose last three digits are 001, e.g. 1001.
            if (handbookConfigVo.id % 1000 == 1) //过滤
            {
                int id = handbookConfigVo.id;
                // The loop walks the chain. A stage whose reward has been received
                // (receiveProgress >= 1) and that has a nextid is skipped in favour of the next
                // stage. The first unclaimed stage is added, or the last stage once all are
                // claimed. E.g. for 1001 → 1002 → 1003 (nextid 0) with the first two claimed, the
                // result is 1003. A missing config logs an error and drops that chain.
                while (true)
                {
                    HandbookConfigVo configVo = ConfigManager.Ins.Get<HandbookConfigVo>(id);
                    if (configVo == null)
                    {
                        LogUtil.LogError_sys("GetHandbookAwardVoList HandbookConfigVo 未找到：id = " + id);
                        break;
                    }
                    else
                    {
                        TaskMessageVo messageVo = GetTaskMessageVo(id);
                        if (messageVo != null && messageVo.receiveProgress >= 1 && configVo.nextid != 0)
                        {
                            id = configVo.nextid;
                            continue;
                        }
                        HandbookAwardVo vo = new HandbookAwardVo(id, configVo, messageVo);
                        dataList.Add(vo);
                        break;
                    }
                }
            }
        }

        return dataList;
    }

    /// <summary>
    /// 是否显示红点
    /// </summary>
    public bool HasRedPoint()
    {
        // Rebuilds the whole award list on each call. Returns true once any current stage is
        // Completed but not yet claimed.
        List<HandbookAwardVo> handbookAwardList = GetHandbookAwardVoList();
        foreach (HandbookAwardVo item in handbookAwardList)
        {
            if (item != null && item.HasRedPoint() == true)
            {
                return true;
            }
        }

        return false;
    }

    public void SendGetHandBookTasks()
    {
        GetHandBookTasksSendVo sendVo = new GetHandBookTasksSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendReceiveHandBookTaskReward(int taskId)
    {
        ReceiveHandBookTaskRewardSendVo sendVo = new ReceiveHandBookTaskRewardSendVo();
        sendVo.taskId = taskId;
        NetManager.Ins.SendSocket(sendVo);
    }
}
