/// <summary>
/// Looks up the chat text label lbl_chat_text from its panel when GetCom runs.
/// </summary>
public class ComponentChatMainTextView : BaseComponentView
{
    public CLabel lbl_chat_text;

    protected override void GetCom()
    {
        lbl_chat_text = panel.GetCom("(Label)lbl_chat_text") as CLabel;
    }
}
