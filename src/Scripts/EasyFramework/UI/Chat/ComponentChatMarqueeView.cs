/*
 * Marquee chat entry view that fetches its label by name and carries a position and a state for
 * other code to set.
 */
using UnityEngine;

public class ComponentChatMarqueeView : BaseComponentView
{
    public CLabel lbl_chat_marquee;

    public Vector3 position;
    public EMarqueeViewState eMarqueeViewState;
    
    protected override void GetCom()
    {
        lbl_chat_marquee = panel.GetCom("(Label)lbl_chat_marquee") as CLabel;
    }
}
