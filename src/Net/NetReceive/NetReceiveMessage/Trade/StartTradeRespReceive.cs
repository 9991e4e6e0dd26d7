/*
 * Receives the start-trade reply; its message type declares no fields.
 */
using UnityEngine;

public class StartTradeRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess (BaseMessageVo baseMessageVo)
    {
        StartTradeRespMessageVo messageVo = baseMessageVo as StartTradeRespMessageVo;
    }
}
