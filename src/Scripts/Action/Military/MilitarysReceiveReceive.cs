/// <summary>
/// Handles a claimed task. It removes the task's id from MilitaryExploitsData and refreshes the
/// task list in MilitaryExploitsMediator. It shows the coin gain only when the reply carries a
/// coinAdd message.
/// </summary>
public class MilitarysReceiveReceive : BaseReceive
{
    public MilitarysReceiveReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        MilitarysReceiveMessageVo militarysReceiveMessageVo = baseMessageVo as MilitarysReceiveMessageVo;

        MilitaryExploitsData.Ins.RemoveMilitary(militarysReceiveMessageVo.id);
        MilitaryExploitsMediator mediator = MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>();
        mediator.UpdateMilitarys();
        if (militarysReceiveMessageVo.coinAdd != null)
        {
            mediator.ShowCoinAdd(militarysReceiveMessageVo.coinAdd.coin);
        }
    }
}
