/*
 * Passes each successful conquest-data reply to ConquerData.UpdateCurConquerMsg, which stores it
 * and raises change events.
 */
using UnityEngine;


public class GetConquerDataRsp : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ConquerMessageVo messageVo = baseMessageVo as ConquerMessageVo;

        ConquerData.Ins.UpdateCurConquerMsg(messageVo);
    }
}
