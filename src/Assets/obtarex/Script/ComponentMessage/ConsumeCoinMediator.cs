/// <summary>
/// 消费确认: 花费金币(及加速)前是否弹出确认, 与 PopUpMediator 的"不再提示"是同一设置
/// </summary>
public class ConsumeCoinMediator : BaseMediator
{
    private CButton btn_close;
    private CCheckbox cb_other_consume;
    private CCheckbox cb_build_speed;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/common/panel_consume_coin");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        cb_other_consume = panel.GetCom("(Checkbox)cb_other_consume") as CCheckbox;
        cb_build_speed = panel.GetCom("(Checkbox)cb_build_speed") as CCheckbox;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.ConsumeCoinMediator);
        SetMaskActive(true);

        // canEmpty lets each box be unticked on its own. The two boxes are not a group.
        cb_other_consume.canEmpty = true;
        cb_build_speed.canEmpty = true;
        btn_close.SetClickDelegate(Close);
    }

    public override void Open()
    {
        base.Open();

        //勾选 = 需要确认
        cb_other_consume.SetStateChange(null);
        cb_build_speed.SetStateChange(null);
        cb_other_consume.IsChecked = !LocalDataMgr.Ins.GetOtherConsumeMute();
        cb_build_speed.IsChecked = !LocalDataMgr.Ins.GetBuildingAddSpeedMute();
        cb_other_consume.SetStateChange(OtherConsumeStateChange);
        cb_build_speed.SetStateChange(BuildSpeedStateChange);
    }

    private void OtherConsumeStateChange(CCheckbox checkbox, bool state)
    {
        // Saved as "mute", the inverse of the box: checked means ask before spending.
        LocalDataMgr.Ins.SetOtherConsumeMute(!state);
    }

    private void BuildSpeedStateChange(CCheckbox checkbox, bool state)
    {
        LocalDataMgr.Ins.SetBuildingAddSpeedMute(!state);
    }
}
