/// <summary>
/// Singleton accessor obtained from DataManager. GetDamageRate reads the rate field of the skill
/// config with that id and returns 0 when no config exists for it.
/// </summary>
public class SkillData : BaseData
{
    /// <summary>
    /// 单例实例
    /// </summary>
    public static SkillData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<SkillData>();
        }
    }

    /// <summary>
    /// 获取固定的伤害系数 土遁是0 平砍是1
    /// </summary>
    public float GetDamageRate(int skillId)
    {
        var vo = ConfigManager.Ins.Get<SkillConfigVo>(skillId);
        if (vo != null)
        {
            return vo.rate;
        }
        return 0;
    }
}
