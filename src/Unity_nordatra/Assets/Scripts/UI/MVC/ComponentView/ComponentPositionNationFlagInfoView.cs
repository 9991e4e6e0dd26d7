/// <summary>
/// Component view holding the count and countdown labels that PositionNationFlag positions over a
/// flag and shows while its timer runs.
/// </summary>
public class ComponentPositionNationFlagInfoView : BaseComponentView
{
    public CLabel lbl_general_count;
    public CLabel lbl_last_time;
    public ComponentPositionNationFlagInfoView()
    {
    }
    protected override void GetCom()
    {
        this.lbl_general_count = (this.panel.GetCom("(Label)lbl_general_count") as CLabel);
        this.lbl_last_time = (this.panel.GetCom("(Label)lbl_last_time") as CLabel);
    }
}
