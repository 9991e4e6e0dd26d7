using System.Collections.Generic;

/// <summary>
/// 推送军功内容 (308008): 变化的军功任务, operate == 1 为删除
/// </summary>
public class PushMilitarysDataMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public List<MilitaryMessageVo> militarys = new List<MilitaryMessageVo>();
}
