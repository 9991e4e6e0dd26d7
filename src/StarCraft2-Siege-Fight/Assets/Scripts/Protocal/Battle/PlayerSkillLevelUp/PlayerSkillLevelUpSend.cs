/// <summary>
/// The request body carries only the skill id.
/// </summary>
public class PlayerSkillLevelUpSendVo : BaseSendVo
{
    /// <summary>
    /// 技能id
    /// </summary>
    public int skillId;
}
