/*
 * Reacts to a notice that has no payload: WorldData shows the cut-road effect, then
 * BattleMediator's cut-road tip is called with true.
 */
using UnityEngine;

public class CityInterruptNotifyReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        CityInterruptNotifyMessageVo messageVo = baseMessageVo as CityInterruptNotifyMessageVo;
        WorldData.Ins.ShowCutRoadEffect();
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().CutRoadTipLastTime(true);
    }
}
