/*
 * Holds one sprite's state as sent in scene messages: ids, hp, current and next grid coordinates,
 * camp values, state, speed and buff changes, plus an optional skill attack. The read-only
 * properties turn the raw ints into Point values and enums on each read.
 */
using System.Collections.Generic;
/// <summary>
/// 视野精灵信息
/// </summary>
public class SpriteMessageVo : BaseMessageVo
{

    /// <summary>
    /// 精灵唯一id
    /// </summary>
    [MessageMember(1)]
    public long id;
    /// <summary>
    /// 精灵角色id
    /// </summary>
    [MessageMember(2)]
    public long roleid;
    /// <summary>
    /// 当前血量
    /// </summary>
    [MessageMember(3)]
    public int hp;
    /// <summary>
    /// 坐标点x
    /// </summary>
    [MessageMember(4)]
    public int x;
    /// <summary>
    /// 坐标点y
    /// </summary>
    [MessageMember(5)]
    public int y;
    /// <summary>
    /// 战斗方
    /// </summary>
    [MessageMember(6)]
    public int battleCamp;
    /// <summary>
    /// 精灵Id
    /// </summary>
    [MessageMember(7)]
    public int spriteId;
    /// <summary>
    /// 占位
    /// </summary>
    [MessageMember(8)]
    public int camp;
    /// <summary>
    /// 精灵状态
    /// </summary>
    [MessageMember(9)]
    public int spriteState;
    [MessageMember(10)]
    public float speed;

    [MessageMember(11)]
    public int countHp;

    [MessageMember(12)]
    public int x2;

    [MessageMember(13)]
    public int y2;

    [MessageMember(14)]
    public int gemId;

    /// <summary>
    /// The nested attack and the two buff lists use member numbers 50 to 52, apart from the 1 to 16
    /// range of the plain fields; the buff lists start empty.
    /// </summary>
    [MessageMember(50)]
    public SkillAttackMessageVo skillAttack;

    [MessageMember(51)]
    public List<int> addBuffs = new List<int>();

    [MessageMember(52)]
    public List<int> removeBuffs = new List<int>();
    /// <summary>
    /// 阵营
    /// </summary>
    [MessageMember(15)]
    public int groupCamp;
    /// <summary>
    /// 同阵营排序
    /// </summary>
    [MessageMember(16)]
    public int location;

    /// <summary>
    /// Each get builds a new Point from x and y, so changing the returned value does not change
    /// this message.
    /// </summary>
    public Point curPoint {
        get {
            return new Point(x, y);
        }
    }
    public Point nextPoint {
        get
        {
            return new Point(x2, y2);
        }
    }

    /// <summary>
    /// These are plain casts: a raw value with no matching enum member still converts, giving an
    /// unnamed enum value rather than an error.
    /// </summary>
    public ESpriteState GetSpriteState {
        get {
            return (ESpriteState)spriteState;
        }
    }
    public EBattleCamp eBattleCamp {
        get
        {
            return (EBattleCamp)battleCamp;
        }
    }

    public EGroupCamp eGroupCamp {
        get
        {
            return (EGroupCamp)groupCamp;
        }
    }

    /// <summary>
    /// Only the id and attack are printed; a null skillAttack leaves the text after "skillAttack "
    /// empty.
    /// </summary>
    public override string ToString()
    {
        return "id " + id + " skillAttack " + skillAttack;
    }
}
