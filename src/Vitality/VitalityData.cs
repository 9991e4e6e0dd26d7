/*
 * Client copy of vitality state: tasks in dicVitalityItem_Vo, milestone boxes in
 * dicVitalityNumItem_Vo, and the current vitality value. Network receivers push server data in
 * through the Update methods. These merge into existing entries by task id and then invoke the
 * matching delegate so views can redraw. Views read back through GetVitalitySortedList and
 * GetVitalityNumVoList, and send requests through the two Send methods. Reset clears the data, the
 * flag and every listener.
 */
using System;
using System.Collections.Generic;

public class VitalityData : BaseData
{
    public Dictionary<int, VitalityVo> dicVitalityItem_Vo = new Dictionary<int, VitalityVo>();

    public Dictionary<int, VitalityNumVo> dicVitalityNumItem_Vo = new Dictionary<int, VitalityNumVo>();

    /// <summary>
    /// Raised once per list update, not once per task.
    /// </summary>
    public Action UpdateVitalityDelegate;

    /// <summary>
    /// Raised with the box task id after each single box update, including each item of a list
    /// update.
    /// </summary>
    public Action<int> UpdateVitalityNumDelegate2;

    /// <summary>
    /// Raised with the new value on every UpdateVitalityValue call.
    /// </summary>
    public Action<int> UpdateVitalityValueDelegate;

    //活跃度值
    public int vitalityValue;

    /// <summary>
    /// Within this class, only Reset writes it, setting it to false.
    /// </summary>
    public bool isSend;

    public static VitalityData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<VitalityData>();
        }
    }

    /// <summary>
    /// Listeners are dropped as well, so views must subscribe again after a reset.
    /// </summary>
    public override void Reset()
    {
        UpdateVitalityDelegate = null;
        UpdateVitalityNumDelegate2 = null;
        UpdateVitalityValueDelegate = null;

        dicVitalityItem_Vo.Clear();
        dicVitalityNumItem_Vo.Clear();
        vitalityValue = 0;

        isSend = false;
    }

    public void SendGetVitalityInfo()
    {
        GetVitalityInfoSendVo sendVo = new GetVitalityInfoSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendReceiveVitalityAward(int taskID)
    {
        ReceiveVitalityAwardSendVo sendVo = new ReceiveVitalityAwardSendVo();
        sendVo.taskID = taskID;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// Merges each task, then notifies once. An empty list still fires the delegate.
    /// </summary>
    public void UpdateVitality(List<TaskMessageVo> taskMessageVoList)
    {
        foreach (var item in taskMessageVoList)
        {
            UpdateVitality(item);
        }
        if (UpdateVitalityDelegate != null)
        {
            UpdateVitalityDelegate();
        }
    }

    /// <summary>
    /// Null input returns null and changes nothing. For an existing entry that has state, the new
    /// message is copied in with UpdateData, so the stored message object stays the same. An entry
    /// with no state takes the message itself. A new id creates a VitalityVo, which loads its
    /// config.
    /// </summary>
    public VitalityVo UpdateVitality(TaskMessageVo taskMessageVo)
    {
        if (taskMessageVo == null)
        {
            return null;
        }

        int id = taskMessageVo.taskId;

        if (dicVitalityItem_Vo.ContainsKey(id))
        {
            if (dicVitalityItem_Vo[id].messageVo != null)
            {
                dicVitalityItem_Vo[id].messageVo.UpdateData(taskMessageVo);
            }
            else
            {
                dicVitalityItem_Vo[id].messageVo = taskMessageVo;
            }
        }
        else
        {
            VitalityVo vitalityVo = new VitalityVo(id, taskMessageVo);
            dicVitalityItem_Vo.Add(id, vitalityVo);
        }

        return dicVitalityItem_Vo[id];
    }

    /// <summary>
    /// Sorts by config sort value, then puts unfinished tasks (progress below the config number)
    /// ahead of finished ones, keeping the sort order within each group. For example, sorts 1, 2
    /// and 3 with task 2 finished give 1, 3, 2. Ties in sort can end up in any order, since
    /// List.Sort is not stable.
    /// </summary>
    public List<VitalityVo> GetVitalitySortedList()
    {
        List<VitalityVo> vitalityList = new List<VitalityVo>();

        foreach (var item in dicVitalityItem_Vo.Values)
        {
            vitalityList.Add(item);
        }
      
        vitalityList.Sort();

        List<VitalityVo> tmpList = new List<VitalityVo>();

        for (int i = 0; i < vitalityList.Count; i++)
        {
            // The list was built from this same dictionary, so this check passes for every item.
            if(dicVitalityItem_Vo.ContainsKey(vitalityList[i].taskId))
            {
                if (vitalityList[i].messageVo.progress < dicVitalityItem_Vo[vitalityList[i].taskId].activityConfigVo.number)
                {
                    tmpList.Add(vitalityList[i]);
                }
            }             
        }
        for (int i = 0; i < vitalityList.Count; i++)
        {
            if (dicVitalityItem_Vo.ContainsKey(vitalityList[i].taskId))
            {
                if (vitalityList[i].messageVo.progress >= dicVitalityItem_Vo[vitalityList[i].taskId].activityConfigVo.number)
                {
                    tmpList.Add(vitalityList[i]);
                }
            }
        }
        return tmpList;
    }

    /// <summary>
    /// There is no list-level event. Each item raises UpdateVitalityNumDelegate2 on its own.
    /// </summary>
    public void UpdateVitalityNum(List<TaskMessageVo> taskMessageVoList)
    {
        foreach (var item in taskMessageVoList)
        {
            UpdateVitalityNum(item);
        }
    }

    /// <summary>
    /// Uses the same merge rule as the task overload, but for boxes, and also raises the per-box
    /// delegate with the id.
    /// </summary>
    public VitalityNumVo UpdateVitalityNum(TaskMessageVo taskMessageVo)
    {
        if (taskMessageVo == null)
        {
            return null;
        }

        int id = taskMessageVo.taskId;

        if (dicVitalityNumItem_Vo.ContainsKey(id))
        {
            if (dicVitalityNumItem_Vo[id].messageVo != null)
            {
                dicVitalityNumItem_Vo[id].messageVo.UpdateData(taskMessageVo);
            }
            else
            {
                dicVitalityNumItem_Vo[id].messageVo = taskMessageVo;
            }
        }
        else
        {
            VitalityNumVo vitalityVo = new VitalityNumVo(id, taskMessageVo);
            dicVitalityNumItem_Vo.Add(id, vitalityVo);
        }

        if (UpdateVitalityNumDelegate2 != null)
        {
            UpdateVitalityNumDelegate2(id);
        }      

        return dicVitalityNumItem_Vo[id];
    }

    /// <summary>
    /// Returns a new list in dictionary enumeration order, unsorted, holding the same VitalityNumVo
    /// objects.
    /// </summary>
    public List<VitalityNumVo> GetVitalityNumVoList()
    {
        List<VitalityNumVo> vitalityNumList = new List<VitalityNumVo>();
        foreach (var item in dicVitalityNumItem_Vo.Values)
        {
            vitalityNumList.Add(item);
        }

        return vitalityNumList;
    }

    /// <summary>
    /// Stores the value and raises the delegate even when the value has not changed.
    /// </summary>
    public void UpdateVitalityValue(int value)
    {
        vitalityValue = value;
        if (UpdateVitalityValueDelegate != null)
        {
            UpdateVitalityValueDelegate(value);
        }
    }
}
