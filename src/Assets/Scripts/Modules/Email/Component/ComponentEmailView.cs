/// <summary>
/// Renders one row of the email list from emailVo, and UpdateInfo does nothing when emailVo is
/// null. The icon is chosen by priority: non-empty adjunctContent with a state other than 3 wins,
/// then state 1, then the _01 icon. The read marker shows only for state 1. The widget fields are
/// bound by GetCom from named children of the panel, and EmailMediator groups and hooks cb_email.
/// </summary>
public class ComponentEmailView : BaseComponentView
{
    public CCheckbox cb_email;
    public CSprite sp_email_icon;
    public CLabel lbl_email_title;
    public CSprite sp_email_read;

    public EmailVo emailVo;
    
    protected override void GetCom()
    {
        cb_email = panel.GetCom("(Checkbox)cb_email") as CCheckbox;
        sp_email_icon = panel.GetCom("(Sprite)sp_email_icon") as CSprite;
        lbl_email_title = panel.GetCom("(Label)lbl_email_title") as CLabel;
        sp_email_read = panel.GetCom("(Sprite)sp_email_read") as CSprite;
    }
    
    public void UpdateInfo()
    {
        if (emailVo != null)
        {
            if (!string.IsNullOrEmpty(emailVo.messageVo.adjunctContent) && emailVo.messageVo.emailState != 3)
            {
                sp_email_icon.SetSpriteName("icon_yx_0001_03");
            }
            else if (emailVo.messageVo.emailState == 1)
            {
                sp_email_icon.SetSpriteName("icon_yx_0001_02");
            }
            else
            {
                sp_email_icon.SetSpriteName("icon_yx_0001_01");
            }

            if (emailVo.messageVo.emailState == 1)
            {
                sp_email_read.SetActive(true);
            }
            else
            {
                sp_email_read.SetActive(false);
            }

            lbl_email_title.Text = emailVo.messageVo.title;
        }
    }
}
