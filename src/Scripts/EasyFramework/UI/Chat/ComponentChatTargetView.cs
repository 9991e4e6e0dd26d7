/*
 * Holds a chat-target button and a name label. UpdateInfo copies the sender name from chatVo, so
 * chatVo must be assigned before it is called.
 */
using UnityEngine;

public class ComponentChatTargetView : BaseComponentView
{
    public CButton btn_chat_target;
    public CLabel lbl_chat_target_name;
    public ChatVo chatVo;
    
    protected override void GetCom()
    {
        btn_chat_target = panel.GetCom("(Button)btn_chat_target") as CButton;
        lbl_chat_target_name = panel.GetCom("(Label)lbl_chat_target_name") as CLabel;
    }

    public void UpdateInfo()
    {
        lbl_chat_target_name.Text = chatVo.messageVo.sendRoleName;
    }
}
