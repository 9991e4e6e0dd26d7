using LitJson;

/// <summary>
/// 数据基类: 所有数据类由 DataManager 创建并持有 (XxxData.Ins => DataManager.Ins.GetBaseData&lt;XxxData&gt;())
/// Init: 表格加载完、连上游戏服后调用 (可读配置表)
/// Reset: 重新登录/重启时清空数据和委托
/// Update: 每帧 (秒)
/// Add/Update/Delete/Other(JsonData): HTTP-JSON 包按数据类名分发的数据 (HttpPackManager)
/// </summary>
public class BaseData
{
    public BaseData()
    {

    }

    public virtual void Init()
    {

    }

    public virtual void Reset()
    {

    }

    public virtual void Update(float deltaTime)
    {

    }

    public virtual void Add(JsonData jsonData)
    {

    }

    public virtual void Update(JsonData jsonData)
    {

    }

    public virtual void Delete(JsonData jsonData)
    {

    }

    public virtual void Other(JsonData jsonData)
    {

    }
}
