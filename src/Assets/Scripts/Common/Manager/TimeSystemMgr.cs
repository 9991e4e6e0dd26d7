using UnityEngine;

/// <summary>
/// 时间 战斗逻辑和心跳用
/// </summary>
public class TimeSystemMgr : Singleton<TimeSystemMgr>
{
    /// <summary>
    /// 启动后经过的真实时间(不受timeScale影响)
    /// </summary>
    public float RealTime
    {
        get { return Time.realtimeSinceStartup; }
    }

    /// <summary>
    /// 本帧时间间隔
    /// </summary>
    public float deltaTime
    {
        get { return Time.deltaTime; }
    }

    /// <summary>
    /// 游戏时间(受timeScale影响)
    /// </summary>
    public float EngineTime
    {
        get { return Time.time; }
    }
}
