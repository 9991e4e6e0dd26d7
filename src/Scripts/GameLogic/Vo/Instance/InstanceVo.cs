/// <summary>
/// Wraps an instance id together with its InstanceConfigVo, which is looked up once in the
/// constructor.
/// </summary>
public class InstanceVo
{
    public int id;
    public InstanceConfigVo configVo;


    public InstanceVo(int id)
    {
        this.id = id;
        configVo = ConfigManager.Ins.Get<InstanceConfigVo>(id);
        Init();
    }

    private void Init()
    {
        
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public void UpdateInfo()
    {
        Init(); //刷新数据
    }
}
