/// <summary>
/// Holds a city-attack status snapshot for one scene: ranking, damage points, next award id, and
/// reward progress against its maximum. The receive handler passes the whole snapshot to
/// BattleData.UpdateAtkCityInfo.
/// </summary>
public class AtkCityInfoMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int sceneId;

    [MessageMember(2)]
    public int atkCityRanking;

    [MessageMember(3)]
    public int atkCityHurtPoint;

    [MessageMember(4)]
    public int nextAwardId;

    [MessageMember(5)]
    public int rewardProgress;

    [MessageMember(6)]
    public int rewardMaxProgress;

    public AtkCityInfoMessageVo()
    {

    }
}

public class AtkCityInfoReceive : BaseReceive
{
    public AtkCityInfoReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        AtkCityInfoMessageVo vo = baseMessageVo as AtkCityInfoMessageVo;
        BattleData.Ins.UpdateAtkCityInfo(vo);
    }
}
