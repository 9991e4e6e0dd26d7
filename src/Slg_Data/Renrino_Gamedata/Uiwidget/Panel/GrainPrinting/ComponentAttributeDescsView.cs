/*
 * Shows one description line, coloured by default with "bebeb7".
 */
using DG.Tweening;

public class ComponentAttributeDescsView : BaseComponentView
{
    public CLabel lbl_desc_txt;

    public ComponentAttributeDescsView()
        : base()
    {

    }

    protected override void GetCom()
    {
        this.lbl_desc_txt = this.panel.GetCom("(Label)lbl_desc_txt ") as CLabel;
    }

    public void RefreshUI(string desc, string color = "bebeb7")
    {
        // Passing a null colour writes the text unwrapped, with no colour markup.
        if (color != null)
        {
            this.lbl_desc_txt.Text = Const.GetColorString(desc, color);
        }
        else
        {
            this.lbl_desc_txt.Text = desc;
        }
    }
}
