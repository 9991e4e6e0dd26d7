/*
 * Pairs a task's server state with its ActivityConfigVo, loaded by task id on construction or
 * UpdateInfo. Tasks order by that config's sort value, which GetVitalitySortedList relies on.
 */
using System;

public class VitalityVo : IComparable
{
    public int taskId;

    public TaskMessageVo messageVo;

    public ActivityConfigVo activityConfigVo;

    public VitalityVo(int id, TaskMessageVo taskMessageVo)
    {
        taskId = id;
        messageVo = taskMessageVo;

        Init();
    }

    public void Init()
    {
        activityConfigVo = ConfigManager.Ins.Get<ActivityConfigVo>(taskId);
    }

    public void UpdateInfo()
    {
        Init();
    }

    /// <summary>
    /// Orders ascending by sort, and equal sorts return 0. It throws on null, and the cast throws
    /// for objects that are not VitalityVo.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null)
        {
            throw new ArgumentNullException("obj");
        }
        VitalityVo vitalityVo = (VitalityVo)obj;
        
        if (activityConfigVo.sort > vitalityVo.activityConfigVo.sort)
        {
            return 1;
        }
        else if (activityConfigVo.sort < vitalityVo.activityConfigVo.sort)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
