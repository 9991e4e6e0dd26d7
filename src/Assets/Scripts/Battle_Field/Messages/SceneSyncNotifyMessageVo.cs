/*
 * Carries one scene synchronization notice: the scene id, sprite lists for entering, leaving and
 * moving, skill attack lists for start and end, hurt entries and the isFirst flag. Each field has
 * a MessageMember number, and the lists start empty rather than null.
 */
using System.Collections.Generic;
public class SceneSyncNotifyMessageVo : BaseMessageVo
{

    [MessageMember(1)]
    public int sceneId;

    [MessageMember(2)]
    public List<SpriteMessageVo> enterList = new List<SpriteMessageVo>();

    [MessageMember(3)]
    public List<SpriteMessageVo> leaveList = new List<SpriteMessageVo>();

    [MessageMember(4)]
    public List<SpriteMessageVo> moveList = new List<SpriteMessageVo>();

    [MessageMember(5)]
    public List<SkillAttackMessageVo> startAttackList = new List<SkillAttackMessageVo>();

    [MessageMember(6)]
    public List<SkillAttackMessageVo> endAttackList = new List<SkillAttackMessageVo>();

    [MessageMember(7)]
    public bool isFirst;

    [MessageMember(8)]
    public List<SkillHurtMessageVo> hurtList = new List<SkillHurtMessageVo>();
}
