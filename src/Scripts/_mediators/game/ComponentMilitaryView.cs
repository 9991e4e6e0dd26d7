/// <summary>
/// 军功面板中的一个军功任务
/// </summary>
public class ComponentMilitaryView : BaseComponentView
{
    public CLabel lbl_title;
    public CLabel lbl_num;
    public CLabel lbl_coin;
    public CButton btn_receive;
    public CButton btn_give_up;
    public MilitaryMessageVo militaryMessageVo;

    /// <summary>
    /// The prefixes tell the panel which wrapper to build; the as casts give null if a name
    /// resolves to a different wrapper type.
    /// </summary>
    protected override void GetCom()
    {
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_num = panel.GetCom("(Label)lbl_num") as CLabel;
        lbl_coin = panel.GetCom("(Label)lbl_coin") as CLabel;
        btn_receive = panel.GetCom("(Button)btn_receive") as CButton;
        btn_give_up = panel.GetCom("(Button)btn_give_up") as CButton;
    }

    public void UpdateInfo()
    {
        // The title shows the task's id number, not text from a config table.
        lbl_title.Text = militaryMessageVo.id.ToString();
        // For example num 3 and needNum 5 show "3/5" and leave the receive button disabled; at 5/5
        // it is enabled.
        lbl_num.Text = militaryMessageVo.num + "/" + militaryMessageVo.needNum;
        lbl_coin.Text = militaryMessageVo.coin.ToString();
        //达成后才能领取
        btn_receive.SetEnable(militaryMessageVo.num >= militaryMessageVo.needNum);
    }
}
