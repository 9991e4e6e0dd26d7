/// <summary>
/// Passes the attackable-player list from a successful reply to
/// ExpeditionData.Ins.UpdateExpedPlayerInfo as a whole list.
/// </summary>
public class GetCanAtkPlayersRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetCanAtkPlayersRespMessageVo getCanAtkPlayersRespMessageVo = baseMessageVo as GetCanAtkPlayersRespMessageVo;
        ExpeditionData.Ins.UpdateExpedPlayerInfo(getCanAtkPlayersRespMessageVo.players);
    }
}
