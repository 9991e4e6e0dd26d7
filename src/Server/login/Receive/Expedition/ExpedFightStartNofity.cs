/// <summary>
/// Carries the scene id for a starting expedition fight. The handler asks BattleData to enter that
/// scene, passing 1 as the second argument.
/// </summary>
public class ExpedFightStartNofityMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int sceneId;
}

public class ExpedFightStartNofityReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ExpedFightStartNofityMessageVo messageVo = baseMessageVo as ExpedFightStartNofityMessageVo;
        BattleData.Ins.SendPlayerEnterScene(messageVo.sceneId, 1);
    }
}
