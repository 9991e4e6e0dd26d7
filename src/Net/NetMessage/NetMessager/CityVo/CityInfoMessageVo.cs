/*
 * Defines two message shapes. CityInfoMessageVo describes one city: its castellan and deputy by
 * name, level and id, pepole, current and maximum wall hp, and whether it can be entered.
 * GoveAffProgressInfoMessageVo records one governance-affair run: its table id, affair id, start
 * time, city, reward count and auto flag.
 */
using UnityEngine;
using System;

//城池数据

public class CityInfoMessageVo : BaseMessageVo
{
    //城池ID
    [MessageMember(1)]
    public int cityid;

    //太守玩家名字
    [MessageMember(2)]
    public string castellanRolename;

    //副手玩家名字
    [MessageMember(3)]
    public string deputyCastellanRolename;
   
    //民忠
    [MessageMember(5)]
    public int pepole;

    //城防耐久
    [MessageMember(6)]
    public int hp;
    
    //太守玩家等级
    [MessageMember(7)]
    public int castellanRoleLevel;

    //副手玩家等级
    [MessageMember(8)]
    public int deputyCastellanRoleLevel;

    //太守玩家ID
    [MessageMember(9)]
    public long castellanRoleId;

    //副手玩家ID
    [MessageMember(10)]
    public long deputyCastellanRoleId;

    //城池是否可以进入
    [MessageMember(11)]
    public bool canEnter;
    
    //城防耐久上限
    [MessageMember(12)]
    public int maxhp;

    /// <summary>
    /// Has no MessageMember index, unlike the fields above it.
    /// </summary>
    public bool isShowArrow;
}

public class GoveAffProgressInfoMessageVo : BaseMessageVo
{
	//表ID
	[MessageMember(1)]
	public long id;

	//管辖事件ID
	[MessageMember(2)]
	public int gaId;

	//开始时间
	[MessageMember(3)]
	public DateTime startTime;

	[MessageMember(4)]
	public int cityId;

	[MessageMember(5)]
	public int rewardNumber;

	[MessageMember(6)]
	public bool isAuto;

    /// <summary>
    /// Has no MessageMember index, like isShowArrow in the class above.
    /// </summary>
    public bool isStart;
}
