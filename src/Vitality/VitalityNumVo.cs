/// <summary>
/// Pairs a milestone box's server task state with its ActivityRewardConfigVo. The config is looked
/// up by task id on construction and again by UpdateInfo.
/// </summary>
public class VitalityNumVo
{
    public int taskId;
    public TaskMessageVo messageVo;

    public ActivityRewardConfigVo actRewardConfigVo;

    public VitalityNumVo(int id, TaskMessageVo taskMessageVo)
    {
        taskId = id;
        messageVo = taskMessageVo;

        Init();
    }

    public void Init()
    {
        actRewardConfigVo = ConfigManager.Ins.Get<ActivityRewardConfigVo>(taskId);
    }

    public void UpdateInfo()
    {
        Init();
    }
}
