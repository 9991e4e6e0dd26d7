/*
 * Sends log messages to the Unity console and to FgMediator's on-screen log. Errors and warnings
 * always reach the console. The channel methods all pass through Log, which drops everything while
 * isDebug is false and otherwise prefixes the channel, e.g. [sys] msg.
 */
using UnityEngine;

/// <summary>
/// 日志工具
/// 各开发者频道(chq sl lj ...)为调试日志 写到控制台 同时送到屏幕日志(FgMediator)
/// </summary>
public class LogUtil
{
    /// <summary>
    /// 调试日志开关 关闭后只输出错误和警告
    /// </summary>
    public static bool isDebug = true;

    /// <summary>
    /// 系统错误
    /// </summary>
    /// <param name="msg">内容</param>
    /// <param name="isShow">是否送到屏幕日志</param>
    public static void LogError_sys(string msg, bool isShow = true)
    {
        Debug.LogError(msg);
        if (isShow)
        {
            AddScreenLog(msg, true);
        }
    }

    public static void LogWarning(string msg)
    {
        Debug.LogWarning(msg);
        AddScreenLog(msg, false);
    }

    public static void Log_sys(string msg)
    {
        Log("sys", msg);
    }

    public static void Log_debug(string msg)
    {
        Log("debug", msg);
    }

    public static void Log_chq(string msg)
    {
        Log("chq", msg);
    }

    public static void Log_sl(string msg)
    {
        Log("sl", msg);
    }

    public static void Log_lj(string msg)
    {
        Log("lj", msg);
    }

    public static void Log_landetor(string msg)
    {
        Log("landetor", msg);
    }

    public static void Log_soltenor(string msg)
    {
        Log("soltenor", msg);
    }

    private static void Log(string channel, string msg)
    {
        if (!isDebug)
        {
            return;
        }
        // The same prefixed text goes to both the console and the screen.
        string str = "[" + channel + "] " + msg;
        Debug.Log(str);
        AddScreenLog(str, false);
    }

    /// <summary>
    /// 送到屏幕日志 界面未注册时忽略
    /// </summary>
    private static void AddScreenLog(string msg, bool isError)
    {
        // FgMediator is looked up on every call; while it is null, messages reach only the
        // console.
        FgMediator fg = MediatorManager.Ins.GetBaseMediator<FgMediator>();
        if (fg != null)
        {
            LogVo vo = new LogVo();
            vo.isError = isError;
            // A null message is shown as empty text on screen.
            vo.str = msg == null ? string.Empty : msg;
            fg.AddLog(vo);
        }
    }
}
