/// <summary>
/// Applies a scene sync packet to Battlefield only when it belongs to curSceneId, and logs and
/// drops packets for any other scene. The lists are applied in a fixed order: enters, moves,
/// leaves, attack starts, attack ends, then direct hurt.
/// </summary>
public class SceneSyncNotifyReceive : BaseReceive
{
    public SceneSyncNotifyReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        SceneSyncNotifyMessageVo vo = baseMessageVo as SceneSyncNotifyMessageVo;
        if (BattleMgr.Ins.curSceneId==vo.sceneId)
        {
            Battlefield.Ins.SyncEnter(vo.enterList);
            Battlefield.Ins.SyncSprite<SycnMoveCommand>(vo.moveList);
            Battlefield.Ins.SyncSprite<SycnLeaveCommand>(vo.leaveList);
            Battlefield.Ins.SyncAttack<SycnSkillStartCommand>(vo.startAttackList);
            Battlefield.Ins.SyncAttack<SycnSkillEndCommand>(vo.endAttackList);
            Battlefield.Ins.DirectHurt(vo.hurtList);
            // On the first packet, LoadBattleSceneSuccess runs only after all of the packet's
            // lists have been applied.
            if (vo.isFirst)
                BattleMgr.Ins.LoadBattleSceneSuccess();
        }
        else
        {
            TownConfigVo configVo = ConfigManager.Ins.Get<TownConfigVo>(vo.sceneId);
            if (configVo != null)
            {
                LogUtil.Log_landetor("vo.sceneId : " + vo.sceneId + " 中的同步数据被忽略 : " + configVo.name);
            }
            else
            {
                LogUtil.Log_landetor("vo.sceneId : " + vo.sceneId + " 中的同步数据被忽略");
            }
        }
    }
}
