/*
 * Runs one-shot delayed callbacks, counted down by the deltaTime passed to Update each frame.
 * AddTimer wraps the callback and its arguments into a task and puts it in listTask, or in listAdd
 * while Update is running. Update subtracts the time, removes the due tasks and then calls them in
 * list order. Clear drops all tasks and, through clearCount, stops a round already in progress.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 定时器 Game每帧调用Update(deltaTime)推进
/// 回调参数: args[0]为定时任务本身 AddTimer传入的参数从args[1]开始
/// </summary>
public class TimerMgr
{
    public static readonly TimerMgr Ins = new TimerMgr();

    public delegate void ParamsDelegate(object[] args);

    public enum eTaskType
    {
        /// <summary>
        /// 延时执行一次
        /// </summary>
        OneTime,
    }

    private class TimerTask
    {
        public ParamsDelegate callback;
        public float leftTime;
        public object[] args;
    }

    private List<TimerTask> listTask = new List<TimerTask>();
    //本帧执行中新加的任务 下一帧开始计时
    private List<TimerTask> listAdd = new List<TimerTask>();
    private bool isUpdating;
    //Clear时加一 执行中的一轮据此停下
    private int clearCount;

    /// <summary>
    /// 添加定时任务 delay秒后执行callback(0为下一帧)
    /// </summary>
    /// <param name="callback">回调</param>
    /// <param name="delay">延时(秒)</param>
    /// <param name="type">任务类型 只有OneTime</param>
    /// <param name="interval">重复任务的间隔 OneTime不用</param>
    /// <param name="times">重复任务的次数 OneTime不用</param>
    /// <param name="args">回调参数 从args[1]开始</param>
    public void AddTimer(ParamsDelegate callback, float delay, eTaskType type = eTaskType.OneTime, float interval = 0, float times = 0, params object[] args)
    {
        if (callback == null)
        {
            return;
        }
        TimerTask task = new TimerTask();
        task.callback = callback;
        task.leftTime = delay;
        int count = args == null ? 0 : args.Length;
        // Slot 0 holds the task itself, so the arguments shift by one: AddTimer(cb, 1f,
        // eTaskType.OneTime, 0, 0, "a") calls cb with { task, "a" }.
        task.args = new object[count + 1];
        task.args[0] = task;
        if (count > 0)
        {
            Array.Copy(args, 0, task.args, 1, count);
        }
        // Tasks added from a callback wait in listAdd and join listTask after the round, so they
        // are not counted down in the frame that adds them.
        if (isUpdating)
        {
            listAdd.Add(task);
        }
        else
        {
            listTask.Add(task);
        }
    }

    /// <summary>
    /// 每帧调用 到时的任务按添加顺序执行
    /// </summary>
    public void Update(float deltaTime)
    {
        // listAdd is only filled inside Update and is emptied before Update returns, so returning
        // early here leaves no task waiting.
        if (listTask.Count == 0)
        {
            return;
        }
        isUpdating = true;
        int curClearCount = clearCount;
        List<TimerTask> listDone = null;
        foreach (TimerTask task in listTask)
        {
            task.leftTime -= deltaTime;
            // A task fires on the first Update that brings leftTime to zero or below. A 0.5 s
            // delay with 0.2 s frames fires on the third call, at -0.1; a delay of 0 fires on the
            // next call.
            if (task.leftTime <= 0f)
            {
                if (listDone == null)
                {
                    listDone = new List<TimerTask>();
                }
                listDone.Add(task);
            }
        }
        if (listDone != null)
        {
            foreach (TimerTask task in listDone)
            {
                // Due tasks leave listTask before any callback runs, so a callback that throws is
                // not called again.
                listTask.Remove(task);
            }
            foreach (TimerTask task in listDone)
            {
                // A Clear called from inside a callback skips the due tasks not yet called this
                // round.
                if (curClearCount != clearCount)
                {
                    break;
                }
                try
                {
                    task.callback(task.args);
                }
                catch (Exception e)
                {
                    LogUtil.LogError_sys("TimerMgr callback error: " + e);
                }
            }
        }
        isUpdating = false;
        if (listAdd.Count > 0)
        {
            listTask.AddRange(listAdd);
            listAdd.Clear();
        }
    }

    /// <summary>
    /// 清空所有任务(重新登录)
    /// </summary>
    public void Clear()
    {
        clearCount++;
        listTask.Clear();
        listAdd.Clear();
    }

    /// <summary>
    /// 当前(服务器)时间 秒级时间戳
    /// </summary>
    public int GetCreatetime()
    {
        // Falls back to the local clock when no Game instance exists. DateTimeOffset applies the
        // local offset unless the DateTime's Kind is Utc.
        DateTime now = Game.Ins != null ? Game.Ins.serverTime : DateTime.Now;
        return (int)new DateTimeOffset(now).ToUnixTimeSeconds();
    }
}
