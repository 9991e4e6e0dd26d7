/// <summary>
/// Applies the server's battlefield watch state for a scene to BattleMgr. The curScene fields
/// follow the scene being viewed and change only when the message's scene matches curSceneId. The
/// battleScene fields follow the scene the player fights in: states 1 and 2 set them, and state 3
/// clears them. The battle UI is refreshed after every message, including one with an unknown
/// state.
/// </summary>
public class FightInfoWatchMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int sceneId;

    /*业务场景状态
        1等待布阵 粮草大战（此时服务器未开启粮草大战）
        2战斗中 粮草大战（此时服务器未开启粮草大战）
        3粮草大战 战斗结束
    */
    [MessageMember(2)]
    public int state;

    /*玩家阵营
    */
    [MessageMember(3)]
    public int camp;

    /*排队时间 
        达到上限可以排队的时间，单位 秒
    */
    [MessageMember(4)]
    public int waits;

    /// <summary>
    /// 城池战场上，自己阵营最大人数(g-s current town self battle max num)
    /// </summary>
    [MessageMember(5)]
    public int selfMaxNum;

    public FightInfoWatchMessageVo()
    {

    }
}

public class FightInfoWatchReceive : BaseReceive
{
    public FightInfoWatchReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        FightInfoWatchMessageVo vo = baseMessageVo as FightInfoWatchMessageVo;
        LogUtil.Log_sl("FightInfoWatchReceive sceneId = " + vo.sceneId + " , state = " + vo.state + " , camp = " + vo.camp + " , waits = " + vo.waits);

        // Stored for every message, even one for a scene other than curSceneId.
        BattleMgr.Ins.curTownSelfMaxNum = vo.selfMaxNum;

        //判断进入多个战场的逻辑
        if (vo.sceneId==BattleMgr.Ins.curSceneId)
        {
            BattleMgr.Ins.curSceneState = vo.state;
            BattleMgr.Ins.curSceneWaits = vo.waits;

            // Auto dispatch is switched off whenever the viewed scene is not in state 2, so a
            // message with state 1 or 3 for that scene clears it.
            if (BattleMgr.Ins.curSceneState!=2)
            {
                BattleMgr.Ins.IsAutoDispatch = false;
            }
        }

        switch(vo.state)
        {
            case 3:
                //退出的逻辑
                if (vo.sceneId==BattleMgr.Ins.battleSceneId)
                {
                    // Only the scene the player is fighting in is cleared. A state-3 message for
                    // some other scene leaves battleSceneId as it is and skips CheckCanBackWar.
                    BattleMgr.Ins.battleSceneId = 0;
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().CheckCanBackWar();
                }
                break;
            case 1:
            case 2:
                //根据state和waits显示图标的逻辑
                BattleMgr.Ins.battleSceneId = vo.sceneId;
                // CheckCanBackWar runs after battleSceneId is set but before battleSceneState and
                // battleSceneWaits are, so during that call those two still hold the previous
                // message's values.
                MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().CheckCanBackWar();
                BattleMgr.Ins.battleSceneState = vo.state;
                BattleMgr.Ins.battleSceneWaits = vo.waits;
                
                break;
            default:
                LogUtil.LogError_sys("FightInfoWatchReceive State Error : State = " + vo.state,false);
                break;
        }

        //显示
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().ShowUIByBattleType();
    }
}
