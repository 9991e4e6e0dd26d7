//服务器战斗结束时推送给客户端
public class FightOverNotifyMessageVo : BaseMessageVo
{
    /// <summary>
    /// 离开场景
    /// </summary>
    [MessageMember(1)]
    public int sceneId;

    public FightOverNotifyMessageVo()
    {

    }
}
public class FightOverNotifyReceive : BaseReceive
{
    public FightOverNotifyReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        LogUtil.Log_sl("战斗结束通知-仅城战");
        FightOverNotifyMessageVo vo = baseMessageVo as FightOverNotifyMessageVo;
        // If the finished scene is the one on screen, the battle mediator handles the end.
        // Otherwise the client exits that other scene through ExitBattle and logs it.
        if (BattleMgr.Ins.curSceneId==vo.sceneId)
        {
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().FightOver();
        }
        else
        {
            BattleMgr.Ins.ExitBattle(vo.sceneId);
            TownConfigVo configVo = ConfigManager.Ins.Get<TownConfigVo>(vo.sceneId);
            // The town config may be missing for this id, and then only the id is logged.
            if (configVo != null)
            {
                LogUtil.Log_landetor("战斗结束 vo.sceneId : " + vo.sceneId + " 城池名称 : " + configVo.name);
            }
            else
            {
                LogUtil.Log_landetor("战斗结束 vo.sceneId : " + vo.sceneId);
            }
        }
        // The win sound plays in both branches, whichever scene ended.
        SoundManager.Ins.sePlayer.PlaySE("ui_win");
    }
}
