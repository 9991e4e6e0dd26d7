/*
 * Describes one skill attack event by attacker id, skill id, type and per-target hurt entries,
 * with attackId as a further numbered field.
 */
using System.Collections.Generic;

public class SkillAttackMessageVo : BaseMessageVo
{
    /// <summary>
    /// 攻击者id
    /// </summary>
    [MessageMember(1)]
    public long attacker;
    /// <summary>
    /// 技能Id
    /// </summary>
    [MessageMember(2)]
    public int skillId;
    /// <summary>
    /// 类型   1：开始， 2:伤害， 3：结束
    /// </summary>
    [MessageMember(3)]
    public int type;
    /// <summary>
    /// 每个目标都有可能暴击 用该list存储information
    /// </summary>
    [MessageMember(4)]
    public List<SkillHurtMessageVo> hurtList = new List<SkillHurtMessageVo>();

    [MessageMember(5)]
    public long attackId;         // 临时的attackId，我方英雄为攻击时的tick,敌方英雄为0

    /// <summary>
    /// Builds a header line, then appends each hurt entry's own text; with hurt damages 120 and 0
    /// the tail reads "120 0 ", and an empty list leaves only the header and newline.
    /// </summary>
    public override string ToString()
    {
        string result = string.Empty;
        for(int i = 0; i < hurtList.Count;i++)
        {
            SkillHurtMessageVo skillHurtMessageVo = hurtList[i];
            result += skillHurtMessageVo;
        }
        return "attacker " + attacker + " skillId " + skillId + " type " + type + "\n" + result;
    }
}
