using System;

/// <summary>
/// 排行单个数据结构
/// </summary>
public class RankMessageVo : BaseMessageVo
{
   /// <summary>
   /// 排名(第一名为0，第二名为1，...,)
   /// </summary>
   [MessageMemberAttribute(1)]
   public int rank;
   /// <summary>
   /// VIP等级
   /// </summary>
   [MessageMemberAttribute(2)]
   public int viplevel;
   /// <summary>
   /// 名字
   /// </summary>
   [MessageMemberAttribute(3)]
   public string name;
   /// <summary>
   /// 级别
   /// </summary>
   [MessageMemberAttribute(4)]
   public int level;
   /// <summary>
   /// 阵营
   /// </summary>
   [MessageMemberAttribute(5)]
   public int camp;
   /// <summary>
   /// 官职
   /// </summary>
   [MessageMemberAttribute(6)]
   public int offece;
   /// <summary>
   /// 玩家roleid
   /// </summary>
   [MessageMemberAttribute(7)]
   public long roleid;
   /// <summary>
   /// 玩家战斗力
   /// </summary>
   [MessageMemberAttribute(8)]
   public int fp;
   /// <summary>
   /// 统一天下 主线任务id
   /// </summary>
   [MessageMemberAttribute(9)]
   public int maintaskid;
   /// <summary>
   /// 将领名将排行榜玩家拥有的全服唯一一个名将idconfig将领idconfig
   /// </summary>
   [MessageMemberAttribute(10)]
   public int leaderid;
   /// <summary>
   /// 将领名将排行榜玩家拥有的全服唯一一个名将idconfig将领战斗力
   /// </summary>
   [MessageMemberAttribute(11)]
   public int leaderfp;
   /// <summary>
   /// 国战 玩家当日第一名 当日前三名每日积分0积分会清空
   /// </summary>
   [MessageMemberAttribute(12)]
   public int contrywarDayIntegral;
   /// <summary>
   /// 国战 玩家当日第二名等等 当日前三名历史积分
   /// </summary>
   [MessageMemberAttribute(13)]
   public int contrywarTotalIntegral;
   /// <summary>
   /// 国战 玩家参战地当日战斗胜场数
   /// </summary>
   [MessageMemberAttribute(14)]
   public int contrywarWinCount;
   /// <summary>
   /// 国战 参战某个城主战增加真实战斗阵营
   /// </summary>
   [MessageMemberAttribute(15)]
   public int[] contrywar_atkcamp;
   /// <summary>
   /// 国战 参战某个城主战减少真实战斗阵营
   /// </summary>
   [MessageMemberAttribute(16)]
   public int[] contrywar_defcamp;
   /// <summary>
   /// 国战 参战某个城主战距战胜阵营是否进攻胜利1进攻方胜利2为胜利0无
   /// </summary>
   [MessageMemberAttribute(17)]
   public bool contrywar_atkvectory;
   /// <summary>
   /// 国战 参战某个城池战斗城池id
   /// </summary>
   [MessageMemberAttribute(18)]
   public int contrywar_cityid;
    /// <summary>
    /// 国战 战报的时间
    /// </summary>
    [MessageMemberAttribute(19)]
    public DateTime contrywar_over_time;

    /// <summary>
    /// 战斗力加成排行增加数据类型
    /// </summary>
    [MessageMemberAttribute(20)]
    public int fdAddition;

    /// <summary>
    /// 击杀数量排行增加数据类型
    /// </summary>
    [MessageMemberAttribute(21)]
    public int killEnemyCount;
}
