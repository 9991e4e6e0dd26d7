/*
 * The player's trade queue as pushed: its size, the current trade city's level, name and imageid,
 * a trading flag, and the end time.
 */
using UnityEngine;
using System;

public class TradeQueueMessageVo : BaseMessageVo {
    //队伍大小
    [MessageMember(1)]
    public int size;                   
    //正在通商的城池等级
    [MessageMember(2)]
    public int curlevel;               
    //正在通商的城池名字
    [MessageMember(3)]
    public string curName;            
    [MessageMember(4)]
    public int imageid;
    [MessageMember(5)]
    public bool isTrading;            
    //通商结束的时间
    [MessageMember(6)]
    public DateTime endTime;               
}
