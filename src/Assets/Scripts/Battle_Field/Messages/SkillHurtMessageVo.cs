public class SkillHurtMessageVo : BaseMessageVo
{
    /// <summary>
    /// 被击者唯一id
    /// </summary>
    [MessageMember(1)]
    public long targetBid;
    /// <summary>
    /// 伤害
    /// </summary>
    [MessageMember(2)]
    public int damage;
    /// <summary>
    /// 被击类型（0：普通伤害1：暴击2：闪避）
    /// </summary>
    [MessageMember(3)]
    public int hurtType;
    /// <summary>
    /// 每一次产生的effect
    /// </summary>
    [MessageMember(4)]
    public int hurtNum;

    /// <summary>
    /// Only the damage is printed. The trailing space lets SkillAttackMessageVo.ToString join
    /// entries without adding separators.
    /// </summary>
    public override string ToString()
    {
        return damage+" ";
    }
}
