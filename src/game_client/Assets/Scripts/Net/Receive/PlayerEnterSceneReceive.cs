/// <summary>
/// Handles the reply to a scene-entry request. When the battle mediator reports isNoOpen, the
/// returned scene is always reloaded. Otherwise it is reloaded only if it differs from curSceneId,
/// and simply reopened if it matches.
/// </summary>
public class PlayerEnterSceneReqSendVo : BaseSendVo
{
    /// <summary>
    /// 尝试进入的场景id
    /// </summary>
    [MessageMember(1)]
    public int sceneId;

    /// <summary>
    /// 0：点击新战斗类型进入（每次战斗活动增加一种类型，用于服务器隔离具体战斗场景）
    /// </summary>
    [MessageMember(2)]
    public int type;

    public PlayerEnterSceneReqSendVo()
    {

    }
}

public class PlayerEnterSceneRespMessageVo : BaseMessageVo
{
    /// <summary>
    /// 进入场景
    /// </summary>
    [MessageMember(1)]
    public int sceneId;

    public PlayerEnterSceneRespMessageVo()
    {

    }
}

public class PlayerEnterSceneReceive : BaseReceive
{
    public PlayerEnterSceneReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PlayerEnterSceneRespMessageVo vo = baseMessageVo as PlayerEnterSceneRespMessageVo;

        if (MediatorManager.Ins.GetBaseMediator<BattleMediator>().isNoOpen)
        {
            // RemoveSpaBase runs before EnterBattle on both reload paths.
            BattleMgr.Ins.RemoveSpaBase();
            BattleMgr.Ins.EnterBattle(vo.sceneId);
        }
        else
        {
            if (vo.sceneId != BattleMgr.Ins.curSceneId)
            {
                BattleMgr.Ins.RemoveSpaBase();
                BattleMgr.Ins.EnterBattle(vo.sceneId);
            }
            else if (vo.sceneId == BattleMgr.Ins.curSceneId)
            {
                // Same scene while the mediator is open: for example, curSceneId 12 and a reply of
                // 12 only calls OpenBattle, without removing or re-entering the scene.
                MediatorManager.Ins.OpenBattle();
            }
        }
    }
}
