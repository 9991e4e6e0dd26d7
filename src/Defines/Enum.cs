/// <summary>
/// 主要由c# 枚举写的
/// 枚举类,作为整个游戏中用到的枚举缓存,统一方便枚举的管理,防止重复定义
/// </summary>
public enum eSkillAreaParam
{
    /// <summary>
    /// Values are implicit, 0 to 5 in this order; inserting a member shifts every later value.
    /// </summary>
    Radius,             //半径
    Angle,              //视角
    Height,             //高
    Width,              //宽
    SurroundRadius,     //环绕半径
    SurroundAngle,      //环绕角度
}

public enum eSys
{
    /// <summary>
    /// Values are explicit and not in declaration order. No member is 0, so a default eSys has no
    /// name.
    /// </summary>
    DebrisContend = 5,  //碎片收益
    Challenge = 4,//新官衔挑战
    Road = 13,//出装指引
    WorldBoss = 9,//世界BOSS

    TrialQuest = 10,//试炼任务
    //试练任务细分
    MiddleTrial = 11,//中级试炼
    SeniorTrial = 12,//高级试炼

    Mine=36,//矿产
    Legions=37,//军团
}

public enum StrategicViewType
{
    Strategics,//谋略
    Commander,//统领
}

public enum TabType
{
    Set,
    LevelUp,
}

public enum eSubQuestType
{   
    /// <summary>
    /// In the sample targets the leading digits repeat the type value: 1101001 starts with 1 for
    /// kill_monster, 101000000 with 101 for dungeons. No member is 0.
    /// </summary>
    kill_monster = 1,//击杀1101001,200 --创建者kill=击杀怪物ID,数量
    npc_visit = 2, //拜访 2101001,1 --创建者npc_ID,数量
    item_use = 3,//使用道具 3101001,1 --创建者使用道具ID,数量
    item_get = 4,//获取道具 4101001,300 --创建者获取道具ID,数量
    collect = 9,//采集 9101001,20 --创建者采集物ID,数量
    answers = 27,//问答
    add_friend = 29,//添加好友
    join_team = 30,//加入队伍
    plot = 31,//剧情
    dungeons = 101,//副本类型任务  101000000, 1 --副本id，1次
    hard_trial = 102,//困难任务 102000000, 1 --副本id，1次
    normal_trial = 103,//普通任务 103000000, 1 --副本id，1次
    easy_trial = 104,//简单任务 104000000, 1 --副本id，1次
}

public enum eQuestStatus
{
    /// <summary>
    /// Implicit 0 to 3 follow the quest's progress, so a greater value means a later stage only
    /// while this order holds.
    /// </summary>
    created,//已经创建/可接
    accepted,//已接受/进行中
    completed,//已完成/已完成
    submit,//已回报/已领奖
}

public enum eQuestType
{
    /// <summary>
    /// main is 0 and the default; the trial kinds take 2 to 5.
    /// </summary>
    main,
    chain,//挂任务
    trial,//试炼
    hard_trial,//困难试炼
    normal_trial,//普通试炼
    easy_trial//简单试炼
}
