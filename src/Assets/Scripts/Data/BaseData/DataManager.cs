/*
 * Creates each data object at registration and keeps it in two places: under its exact type for
 * lookup, and in registration order for the Init, Reset and Update passes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 数据管理: 注册 (MvcManager.InitData) 时立即创建数据对象, 因为 StartData/LoginData 在 Init 之前就要用
/// </summary>
public class DataManager
{
    public static readonly DataManager Ins = new DataManager();

    private Dictionary<Type, BaseData> dicData = new Dictionary<Type, BaseData>();
    //注册顺序
    private List<BaseData> listData = new List<BaseData>();

    public void AddBaseData<T>() where T : BaseData, new()
    {
        Type type = typeof(T);
        // A second registration of the same type is logged and ignored, so the first instance
        // stays.
        if (dicData.ContainsKey(type))
        {
            LogUtil.LogError_sys("DataManager 重复注册数据: " + type.Name, false);
            return;
        }
        T data = new T();
        dicData.Add(type, data);
        listData.Add(data);
    }

    /// <summary>
    /// 未注册的返回 null
    /// </summary>
    public T GetBaseData<T>() where T : BaseData
    {
        BaseData data;
        // Lookup is by the exact type T, so asking for a base class of a registered type returns
        // null.
        if (dicData.TryGetValue(typeof(T), out data))
        {
            return data as T;
        }
        return null;
    }

    public Dictionary<Type, BaseData> GetBaseDataList()
    {
        // Returns the live dictionary, not a copy; the Init, Reset and Update passes iterate
        // listData instead.
        return dicData;
    }

    /// <summary>
    /// 表格加载完、连上游戏服后 (BattleMgr.InitData), 按注册顺序
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < listData.Count; i++)
        {
            listData[i].Init();
        }
    }

    /// <summary>
    /// 重新登录/重启 (Game.Reset): 清空所有数据
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < listData.Count; i++)
        {
            listData[i].Reset();
        }
    }

    /// <summary>
    /// 每帧 (Game.Update), deltaTime 秒
    /// </summary>
    public void Update(float deltaTime)
    {
        for (int i = 0; i < listData.Count; i++)
        {
            listData[i].Update(deltaTime);
        }
    }
}
