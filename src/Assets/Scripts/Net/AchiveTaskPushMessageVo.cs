using System.Collections.Generic;

/// <summary>
/// 成就数据推送 (308047)
/// </summary>
public class AchiveTaskPushMessageVo : BaseMessageVo
{
    /// <summary>
    /// 1成就 2成就点
    /// </summary>
    [MessageMember(1)]
    public int type;
    /// <summary>
    /// Task states of the kind named by type.
    /// </summary>
    [MessageMember(2)]
    public List<TaskMessageVo> tasks = new List<TaskMessageVo>();
}
