/// <summary>
/// One stage's progress entry: its id, its state and the InstanceWarConfigVo looked up by that id,
/// which is null when no config exists.
/// </summary>
public class ThreeKindomsWarVo
{
    public int id;
    public ArenaTaskProgressState state;
    public InstanceWarConfigVo configVo;

    public ThreeKindomsWarVo(int id, ArenaTaskProgressState state)
    {
        this.id = id;
        this.state = state;
        Init();
    }

    public void Init()
    {
        this.configVo = ConfigManager.Ins.Get<InstanceWarConfigVo>(this.id);
    }

    public void UpdateInfo()
    {
        Init();
    }
}
