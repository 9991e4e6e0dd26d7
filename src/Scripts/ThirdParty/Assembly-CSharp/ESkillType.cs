/// <summary>
/// Values skip 7: Combo is 6 and Channel is 8, so TeleportationToPos is 9 and character is 10.
/// </summary>
public enum ESkillType
{
    PlayerBase  = 0,                //玩家基础技能
    Active,                         //主动技能：点击技能cd后施法
    Passive,                        //被动技能：触发技能满足条件触发
    NumRow,                         //技能栏数量
    FlyToPos,                       //飞到目标点
    Sprint,                         //冲刺
    Combo,                          //连击
    Channel = 8,                    //玩家蓄力技能
    TeleportationToPos,             //传送到目标点
    character,                      //PlayerAttackActionMmo: not cast by the AI
}
