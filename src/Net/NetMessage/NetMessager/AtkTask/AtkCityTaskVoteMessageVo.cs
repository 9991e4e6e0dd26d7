using UnityEngine;

//推送攻城任务脉冲（投票）
public class AtkCityTaskVoteMessageVo : BaseMessageVo {
}
