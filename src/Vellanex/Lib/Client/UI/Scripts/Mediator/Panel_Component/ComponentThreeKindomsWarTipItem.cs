/// <summary>
/// Shows a single line of text by copying Refresh's argument into lbl_tip.
/// </summary>
public class ComponentThreeKindomsWarTipItem : BaseComponentView {

    public CLabel lbl_tip;

    protected override void GetCom() {
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
    }

    public void Refresh(string str) {
        lbl_tip.Text = str;
    }
}
