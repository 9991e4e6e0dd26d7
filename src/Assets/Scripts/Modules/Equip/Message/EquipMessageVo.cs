/// <summary>
/// Wire record for one owned equipment item. ComponentEquipView reads strengthenLevel for the name
/// suffix, and reads generalsType to look up a general, with 0 meaning none.
/// </summary>
public class EquipMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public long id;
    [MessageMemberAttribute(2)]
    public int equipid;
    [MessageMemberAttribute(3)]
    public long roleid;
    [MessageMemberAttribute(4)]
    public int generalsType;
    [MessageMemberAttribute(5)]
    public int strengthenLevel;
    [MessageMemberAttribute(6)]
    public int level;
    [MessageMemberAttribute(7)]
    public int atk;
    [MessageMemberAttribute(8)]
    public int def;
    [MessageMemberAttribute(9)]
    public int hp;
}
