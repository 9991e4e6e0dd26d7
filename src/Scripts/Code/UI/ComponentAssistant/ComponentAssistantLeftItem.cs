/*
 * A left-column assistant category entry: a checkbox with a label filled from an
 * AssistantConfigVo.
 */
using UnityEngine;

public class ComponentAssistantLeftItem : BaseComponentView
{
    public CCheckbox cb_left;
    public CLabel lbl_left_name;
    public AssistantConfigVo configVo;

    protected override void GetCom()
    {
        cb_left = panel.GetCom("(Checkbox)cb_left") as CCheckbox;
        lbl_left_name = panel.GetCom("(Label)lbl_left_name") as CLabel;
    }

    public override void InitFontSettingKorea()
    {
        lbl_left_name.FontSize = 20;
    }

    public void UpdateView(AssistantConfigVo configVo)
    {
        if (configVo == null)
        {
            return;
        }
        this.configVo = configVo;

        lbl_left_name.Text = configVo.name;
        // The GameObject is renamed to the config's id2. A null config leaves the previous name
        // and config in place.
        go.name = configVo.id2.ToString();
    }

}
