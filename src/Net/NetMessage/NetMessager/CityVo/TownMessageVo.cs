using UnityEngine;
using System;
/// <summary>
/// 广播城池数据
/// </summary>
public class TownMessageVo : BaseMessageVo
{
    //城池id
    [MessageMember(1)]
    public int cityid;
   //城池状态
    [MessageMember(2)]
    public int status;
    //城池阵营 
    [MessageMember(3)]
    public int camp;
    //城池星级 
    [MessageMember(4)]
    public int star;
    //城防等级 
    [MessageMember(5)]
    public int towntap;
    //进攻方阵营
    [MessageMember(6)]
    public int atkCamp;
   //城池沉没时间
    [MessageMember(7)]
    public DateTime submergeTime;
   //当前敌人数量
    [MessageMember(8)]
    public int enemyNum;
   //当前防守人数
    [MessageMember(9)]
    public int defNum;
   //当前守军数量  
    [MessageMember(10)]
    public int guardNum;
   //进攻方玩家数量  
    [MessageMember(11)]
    public int atkPlayers;
   //防守方玩家数量  
    [MessageMember(12)]
    public int defPlayers; 

   //是否边境城池，边境城池占领后可以进行通商
   [MessageMember(13)]
   public bool border;  
}
