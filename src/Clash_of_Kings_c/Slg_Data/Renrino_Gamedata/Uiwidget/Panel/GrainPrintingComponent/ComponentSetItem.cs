/// <summary>
/// Draws a checkbox item for one wheel disc type. The icon and name come from GrainPrintingData,
/// the name is highlighted when checked, and the red point follows the disc's own state. The caller
/// sets wheelDiscType before calling UpdateData.
/// </summary>
public class ComponentSetItem : BaseComponentView
{
    public CCheckbox cb_set;
    public CSprite sp_set_border;
    public CSprite sp_set_image;
    public CLabel lbl_name;
    public CSprite sp_redpoint;

    public int wheelDiscType;

    public ComponentSetItem()
        : base()
    {

    }

    protected override void GetCom()
    {
        this.cb_set = panel.GetCom("(Checkbox)cb_gem") as CCheckbox;
        this.sp_set_border = panel.GetCom("(Sprite)sp_gem_border") as CSprite;
        this.sp_set_image =panel.GetCom("(Sprite)sp_gem_image") as CSprite;
 
        this.lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        this.sp_redpoint = panel.GetCom("(Sprite)sp_redpoint") as CSprite;
    }

    public override void UpdateData()
    {
        sp_set_image.SetSpriteName(GrainPrintingData.Ins.GetWheelDiscIcon(wheelDiscType));
        string wheelDiscName=GrainPrintingData.Ins.GetWheelDiscTypeName(wheelDiscType);
        // The checked state is read at update time, so UpdateData has to run again after the
        // checkbox toggles for the colour to change.
        if (cb_set.IsChecked)
        {
            lbl_name.Text = Const.GetColorString(wheelDiscName, "f6e272");
        }
        else
        {
            lbl_name.Text = Const.GetColorString(wheelDiscName, "bebeb7");
        }
      
        if(GrainPrintingData.Ins.dicWheelDiscType_Vo.ContainsKey(wheelDiscType))
        {
            sp_redpoint.SetActive(GrainPrintingData.Ins.dicWheelDiscType_Vo[wheelDiscType].HasWheelDiscRedPoint());
        }
        else
        {
            // An unknown disc type only logs an error, and the red point keeps its previous
            // visibility.
            LogUtil.LogError_sys(">>>>>>>>>无效的轮盘类型： "+ wheelDiscType);
        } 
    }
}
