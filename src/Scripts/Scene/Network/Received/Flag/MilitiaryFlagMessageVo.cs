/*
 * A server message for one role's military flag in a scene. BattleFlagData keys it by sceneid and
 * then roleid, and name and level fill the battle HUD label.
 */
using System;

public class MilitiaryFlagMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int sceneid;
    [MessageMember(2)]
    public long roleid;
    [MessageMember(3)]
    public DateTime createTime;
    [MessageMember(4)]
    public DateTime endTime;
    [MessageMember(5)]
    public Boolean free;
    [MessageMember(6)]
    public int militiary;
    [MessageMember(7)]
    public string name;
    [MessageMember(8)]
    public int level;
}
