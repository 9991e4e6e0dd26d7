/*
 * One city's march-vote entry; VoteData turns everyone's voting off once any stored voteCount
 * exceeds zero.
 */
using UnityEngine;

public class AtkCityVoteInfoMessageVo : BaseMessageVo {
    //攻城投票的ID
    [MessageMember(1)]  
    public int city;
    //投票总计
    [MessageMember(2)]        
    public int count;
    //有没有投票
    [MessageMember(3)]        
    public int voteCount; 
    //投票类型2普通投票 1领袖投票
    [MessageMember(4)]       
    public int type;
}
