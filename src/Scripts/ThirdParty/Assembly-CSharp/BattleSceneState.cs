/// <summary>
/// 业务场景状态, 即 BattleMgr.curSceneState (FightInfoWatchMessageVo.state: 1等待布阵 2战斗中 3战斗结束)
/// </summary>
public enum BattleSceneState
{
    Guidewar = 3,   //战斗结束,需请求离开场景
}
