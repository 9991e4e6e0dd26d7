/// <summary>
/// 远征状态, 即 ExpedInfoMessageVo.state
/// (0 可挑战; 2 被挑战,待应战; 3 出征挑战中; 4 的含义调用处未用到)
/// </summary>
public enum EExpeditionState
{
    init = 0,           //初始,可挑战
    win = 1,            //挑战胜利
    defBeChallenge = 2, //防守方被挑战
    away = 3,           //出征挑战中
}
