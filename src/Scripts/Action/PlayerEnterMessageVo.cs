/*
 * Reply on entering the game with the role's full starting state, including the role, generals and
 * team, equipment, items, gems, buildings, strategies, technology ids, mail, recruitment and
 * tasks, all applied by PlayerEnterReceive. Every list member but armyFlagVo starts as an empty
 * list, so armyFlagVo alone can stay null.
 */
using UnityEngine;
using System.Collections.Generic;

[MessageClassDefindAttribute(23211)]
public class PlayerEnterMessageVo : BaseMessageVo {

    /// <summary>
    /// 场景ID
    /// </summary>
    [MessageMemberAttribute(1)]
    public int sceneId;

    /// <summary>
    /// 玩家账户
    /// </summary>
    [MessageMemberAttribute(2)]
    public RoleMessageVo role;

    /// <summary>
    /// 武将列表
    /// </summary>
    [MessageMemberAttribute(3)]
    public List<GeneralMessageVo> generals = new List<GeneralMessageVo>();

    /// <summary>
    /// 队伍信息
    /// </summary>
    [MessageMemberAttribute(4)]
    public TeamMessageVo team;

    /// <summary>
    /// 装备列表
    /// </summary>
    [MessageMemberAttribute(5)]
    public List<EquipMessageVo> equips = new List<EquipMessageVo>();

    /// <summary>
    /// 道具信息
    /// </summary>
    [MessageMemberAttribute(7)]
    public List<ItemMessageVo> items = new List<ItemMessageVo>();

    /// <summary>
    /// 宝石
    /// </summary>
    [MessageMemberAttribute(8)]
    public List<GemMessageVo> gems = new List<GemMessageVo>();

    /// <summary>
    /// 建筑
    /// </summary>
    [MessageMemberAttribute(9)]
    public List<BuildingMessageVo> builds = new List<BuildingMessageVo>();

    /// <summary>
    /// 策略
    /// </summary>
    [MessageMemberAttribute(10)]
    public List<StrategicsMessageVo> stras = new List<StrategicsMessageVo>();

    /// <summary>
    /// 全局属性
    /// </summary>
    [MessageMemberAttribute(11)]
    public List<GlobalPropertyMessageVo> straProps = new List<GlobalPropertyMessageVo>();

    /// <summary>
    /// rgInfo is the one record member created up front, so RechargeData.UpdateRecharge gets an
    /// object even when the message leaves it unset.
    /// </summary>
    [MessageMemberAttribute(12)]
    public RechargeInfoMessageVo rgInfo = new RechargeInfoMessageVo();

    /// <summary>
    /// 已研究过的科技
    /// </summary>
    [MessageMemberAttribute(13)]
    public List<int> techIds = new List<int>();

    /// <summary>
    /// 邮件列表
    /// </summary>
    [MessageMemberAttribute(14)]
    public List<EmailMessageVo> mails = new List<EmailMessageVo>();

    /// <summary>
    /// 武将招募信息
    /// </summary>
    [MessageMemberAttribute(15)]
    public List<RecruitGeneralInfoMessageVo> recruitGeneralInfos = new List<RecruitGeneralInfoMessageVo>();

    /// <summary>
    /// 武将声望信息
    /// </summary>
    [MessageMemberAttribute(16)]
    public RecruitRenownInfoMessageVo recruitRenownInfo;

    /// <summary>
    /// 任务数据
    /// </summary>
    [MessageMemberAttribute(17)]
    public List<TaskMessageVo> tasks = new List<TaskMessageVo>();

    /// <summary>
    /// Handed to GeneralData.RobGeneralEnqueue.
    /// </summary>
    [MessageMemberAttribute(18)]
    public List<GeneralRobInfoMessageVo> generalRobInfos = new List<GeneralRobInfoMessageVo>();

    [MessageMemberAttribute(19)]
    public List<GuardMessageVo> guardInfos = new List<GuardMessageVo>();


    /// <summary>
    /// Unlike every other list here it has no initialiser, so FlagData.UpdateArmyFlag may receive
    /// null.
    /// </summary>
    [MessageMemberAttribute(20)]
    public List<ArmyFlagMessageVo> armyFlagVo;

    /// <summary>
    /// Read last by the receiver, through PrivilegeAssistantData.InitData, after the login branch
    /// and the SDK call.
    /// </summary>
    [MessageMemberAttribute(21)]
    public AideInfoMessageVo aideInfo;

    [MessageMemberAttribute(22)]
    public List<GrainPrintingMessageVo> grainPrintings = new List<GrainPrintingMessageVo>();  //粮印(任务相关)

    /// <summary>
    /// The receiver applies these wheel discs before grainPrintings, the reverse of their
    /// declaration order.
    /// </summary>
    [MessageMemberAttribute(23)]
    public List<WheelDiscMessageVo> wheelDiscs = new List<WheelDiscMessageVo>();              //粮印转轮盘(任务相关)

    /// <summary>
    /// Numbered 25 though declared before member 24; member number 6 is not used in this class.
    /// </summary>
    [MessageMemberAttribute(25)]
    public BuildEventInfo buildEventInfo;

    /// <summary>
    /// List of ints passed to MonthLoginData.UpdateModule.
    /// </summary>
    [MessageMemberAttribute(24)]
    public List<int> closeModule = new List<int>();


}
