using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 玩家建筑消息返回
/// </summary>
public class BuildingMessageVo : BaseMessageVo
{
    /// <summary>
    /// 建筑ID
    /// </summary>
    [MessageMember(1)]
    public int buildingid;

    /// <summary>
    /// 玩家ID
    /// </summary>
    [MessageMember(3)]
    public long roleid;

    /// <summary>
    /// 建筑等级
    /// </summary>
    [MessageMember(4)]
    public int level;

    /// <summary>
    /// 已生产产量
    /// </summary>
    [MessageMember(5)]
    public int product;

    /// <summary>
    /// 开始生产时间
    /// </summary>
    [MessageMember(6)]
    public DateTime startProduceTime;

    /// <summary>
    /// 随机事件ID
    /// </summary>
    [MessageMember(7)]
    public int eventId;

    /// <summary>
    /// 随机事件触发时间
    /// </summary>
    [MessageMember(8)]
    public DateTime triggerEventTime;

    /// <summary>
    /// 生产速度
    /// </summary>
    [MessageMember(9)]
    public float productSpeed;

    /// <summary>
    /// 生产上限
    /// </summary>
    [MessageMember(10)]
    public int productUpperLimit;

    /// <summary>
    /// 建筑建设状态
    /// </summary>
    [MessageMember(11)]
    public int constructState;

    /// <summary>
    /// 当前建筑等级的剩余建设时间
    /// </summary>
    [MessageMember(12)]
    public float finishConstructRemainTime;

    /// <summary>
    /// 建筑关联科技
    /// </summary>
    [MessageMember(13)]
    public List<int> technologysList = new List<int>();

    /// <summary>
    /// 建筑扩建状态，0:还未扩建;1:已扩建
    /// </summary>
    [MessageMember(14)]
    public int extLevel;

    /// <summary>
    /// 当前建筑建设是否处于自动建设阶段
    /// </summary>
    [MessageMember(15)]
    public bool isAuto;

    /// <summary>
    /// 已触发过交易
    /// </summary>
    [MessageMember(16)]
    public bool isTrade;

    /// <summary>
    /// 事件是否已处理，防止推送的事件信息与自主打开网关后的数据不一致
    /// </summary>
    [MessageMember(17)]
    public bool isEventDispose;

    /// <summary>
    /// 处理事件时间
    /// </summary>
    [MessageMember(18)]
    public DateTime eventDisposeTime;
}

/// <summary>
/// Event parameters that apply to all buildings, unlike the per-building BuildingMessageVo. The
/// cancel, push and refresh event replies carry it, and all of them pass it to
/// UpdateBuildEventGlobalParas.
/// </summary>
public class BuildEventInfo : BaseMessageVo
{  
    /// <summary>
    /// 当天处理事件数量
    /// </summary>
    [MessageMember(1)]
    public int disposeEventCount;

    /// <summary>
    /// 当天手动刷新数量
    /// </summary>
    [MessageMember(2)]
    public int refreshEventCount;

    /// <summary>
    /// 刷新开始时间
    /// </summary>
    [MessageMember(3)]
    public DateTime startRefreshEventTime;

    /// <summary>
    /// 刷新下一个事件时间
    /// </summary>
    [MessageMember(4)]
    public DateTime nextRefreshEventTime;

    /// <summary>
    /// 手动刷新总次数
    /// </summary>
    [MessageMember(5)]
    public int manualRefreshEventCount;
}
