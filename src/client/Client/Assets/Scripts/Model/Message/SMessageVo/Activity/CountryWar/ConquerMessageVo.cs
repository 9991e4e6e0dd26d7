using System;
using System.Collections.Generic;

/// <summary>
/// 征服活动数据 
/// </summary>
public class ConquerMessageVo : BaseMessageVo
{
    /// <summary>
    /// 回合
    /// </summary>
    [MessageMember(1)]
    public int inning;

    /// <summary>
    /// 是否征服
    /// </summary>
    [MessageMember(2)]
    public bool conquered;

    /// <summary>
    /// 下一回合时间
    /// </summary>
    [MessageMember(3)]
    public DateTime nextTime;

    /// <summary>
    /// 州id
    /// </summary>
    [MessageMember(4)]
    public int oblastid;

    /// <summary>
    /// 天下征服
    /// </summary>
    [MessageMember(5)]
    public bool conquerworld;

    /// <summary>
    /// 所征服的城市列表
    /// </summary>
    [MessageMember(6)]
    public List<int> conqueredCitys;
}
