/*
 * Renders one chat message from a player: portrait, sender name, optional VIP badge, optional
 * timestamp and a text bubble sized to the printed text. GetCom looks up the widgets by name from
 * the panel, and UpdateInfo fills them from the inherited chatVo. UpdateInfo also sets the
 * inherited componentHeight so entries can be stacked. Messages sent by the current role are then
 * mirrored by Reverse into the opposite layout, after all sizing is done.
 */
using UnityEngine;
using DG.Tweening;

public class ComponentChatRoleView : ComponentChatBaseView
{
    public CLabel lbl_time;
    public CGameObject go_anchor_portrait;
    public CButton btn_portrait;
    public CSprite sp_portrait;
    public CGameObject go_anchor_role_info;
    public CLabel lbl_role_name;
    public CGameObject go_anchor_role_vip;
    public CSprite sp_role_vip;
    public CLabel lbl_role_vip;
    public CGameObject go_anchor_chat_text;
    public CButton btn_chat_text;
    public CLabel lbl_chat_text;

    /// <summary>
    /// Label position inside the bubble; Reverse adds it again after shifting by the bubble width,
    /// so the text stays inside the flipped bubble.
    /// </summary>
    private Vector3 chatTextLabelOffset = new Vector3(20, -10, 0);
    /// <summary>
    /// Padding added to the printed text bounds to size the bubble: bounds of 200x30 give a 240x45
    /// button.
    /// </summary>
    private Vector2 chatTextBorderMargin = new Vector2(40, 15);

    protected override void GetCom()
    {
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        go_anchor_portrait = panel.GetCom("(GameObject)go_anchor_portrait");
        btn_portrait = panel.GetCom("(Button)btn_portrait") as CButton;
        sp_portrait = panel.GetCom("(Sprite)sp_portrait") as CSprite;
        go_anchor_role_info = panel.GetCom("(GameObject)go_anchor_role_info");
        lbl_role_name = panel.GetCom("(Label)lbl_role_name") as CLabel;
        go_anchor_role_vip = panel.GetCom("(GameObject)go_anchor_role_vip");
        sp_role_vip = panel.GetCom("(Sprite)sp_role_vip") as CSprite;
        lbl_role_vip = panel.GetCom("(Label)lbl_role_vip") as CLabel;
        go_anchor_chat_text = panel.GetCom("(GameObject)go_anchor_chat_text");
        btn_chat_text = panel.GetCom("(Button)btn_chat_text") as CButton;
        lbl_chat_text = panel.GetCom("(Label)lbl_chat_text") as CLabel;
    }

    public override void UpdateInfo()
    {
        btn_portrait.SetClickDelegate(PortraitBtnClick);

        // The sprite name is the prefix plus the image id as text, so an image id of 5 gives
        // pic_ty_0003_05.
        sp_portrait.SetSpriteName("pic_ty_0003_0" + chatVo.messageVo.sendRoleImageId);

        // The badge needs a positive VIP level and any chatType other than 4; otherwise it is
        // hidden and its text is cleared, so no earlier level stays in the label.
        if (chatVo.messageVo.sendRoleVipLevel > 0 && chatVo.messageVo.chatType != 4)
        {
            go_anchor_role_vip.SetActive(true);
            lbl_role_vip.Text = chatVo.messageVo.sendRoleVipLevel.ToString();
        }
        else
        {
            go_anchor_role_vip.SetActive(false);
            lbl_role_vip.Text = string.Empty;
        }

        // Own messages get a localized name only for chatType 2, 3 or 4, and type 4 also includes
        // the receiver's name. Other senders' names get a camp or official position prefix, or a
        // suffix for type 4. Any other chatType leaves the label unchanged.
        if (chatVo.messageVo.sendRoleId == RoleData.Ins.GetCurRole().roleid)
        {
            if (chatVo.messageVo.chatType == 2 || chatVo.messageVo.chatType == 3)
                lbl_role_name.Text = Language.GetTextByLanguageId(532);
            else if (chatVo.messageVo.chatType == 4)
                lbl_role_name.Text = Language.GetTextByLanguageId(545, chatVo.messageVo.receiveRoleName);
        }
        else
        {
            if (chatVo.messageVo.chatType == 2)
                lbl_role_name.Text = Language.GetEPlayerCampDesc((ENationCamp)chatVo.messageVo.sendRoleCamp) + Language.GetTextByLanguageId(546)+ chatVo.messageVo.sendRoleName;
            else if (chatVo.messageVo.chatType == 3)
                lbl_role_name.Text = Language.GetEOfficialPositionDesc((EOfficialPosition)chatVo.messageVo.sendRoleOfficialPosition) + " " + chatVo.messageVo.sendRoleName;
            else if (chatVo.messageVo.chatType == 4)
                lbl_role_name.Text = chatVo.messageVo.sendRoleName + Language.GetTextByLanguageId(547);
        }

        lbl_chat_text.Text = Const.GetColorString(chatVo.messageVo.sendText, "bebeb7");
        // PrintEmoji works on the underlying label and returns a size that is used here as the
        // text bounds for the bubble.
        Vector2 textbounds = ChatData.Ins.PrintEmoji(lbl_chat_text.uiLabel, true);
      
        lbl_chat_text.tf.localPosition = chatTextLabelOffset;
        btn_chat_text.SetClickDelegate(ChatTextBtnClick);
        btn_chat_text.StateColor(false);
        btn_chat_text.Size = textbounds + chatTextBorderMargin;
      
        // With a timestamp the portrait sits lower (y -55 instead of -18), and 37 extra units are
        // added to the height. For example, a 45-high bubble and an 80-high portrait give 45 + 40
        // + 37 = 122.
        if (chatVo.includeTime == true)
        {
            go_anchor_portrait.tf.GetComponent<UIAnchor>().pixelOffset = new Vector2(-190, -55);
            lbl_time.Text = chatVo.messageVo.sendDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            lbl_time.SetActive(true);
            componentHeight = btn_chat_text.Size.y + sp_portrait.Size.y / 2 + 37;
        }
        else
        {
            go_anchor_portrait.tf.GetComponent<UIAnchor>().pixelOffset = new Vector2(-190, -18);
            lbl_time.SetActive(false);
            componentHeight = btn_chat_text.Size.y + sp_portrait.Size.y / 2;
        }

        // Reverse has to run last, because it reads the bubble size and the portrait's vertical
        // offset set above.
        if (chatVo.messageVo.sendRoleId == RoleData.Ins.GetCurRole().roleid)
            Reverse();
    }

    private void PortraitBtnClick(CButton source)
    {
        // Clicking your own portrait does nothing. For other senders the role info popup opens at
        // the portrait's screen position, converted from world space through the current UI
        // camera.
        if (chatVo.messageVo.sendRoleId != RoleData.Ins.GetCurRole().roleid)
            MediatorManager.Ins.GetBaseMediator<ChatRoleInfoMediator>().OpenAtPosition(chatVo, UICamera.currentCamera.WorldToScreenPoint(btn_portrait.tf.position));
    }

    private void ChatTextBtnClick(CButton source)
    {
    }

    /// <summary>
    /// Mirrors the layout: the portrait moves to x +190 and keeps its y offset, and the name, VIP
    /// and text anchors switch to the left side. The name and VIP sprite are then placed at negated
    /// positions minus their own widths, so they extend the other way.
    /// </summary>
    private void Reverse()
    {
        go_anchor_portrait.tf.GetComponent<UIAnchor>().pixelOffset = new Vector2(190, go_anchor_portrait.tf.GetComponent<UIAnchor>().pixelOffset.y);

        go_anchor_role_info.tf.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
        lbl_role_name.tf.localPosition = -lbl_role_name.tf.localPosition - new Vector3(lbl_role_name.Size.x, 0f, 0f);

        go_anchor_role_vip.tf.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
        sp_role_vip.tf.localPosition = -new Vector3(sp_role_vip.Size.x, 0f, 0f);

        go_anchor_chat_text.tf.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
        // Rotating the bubble 180 degrees about y flips its graphic, so the label is placed at
        // minus the bubble width plus the usual offset to land inside it. For example, a 240-wide
        // bubble puts the label at (-220, -10).
        btn_chat_text.tf.localEulerAngles = new Vector3(0f, 180, 0f);
        lbl_chat_text.tf.localPosition = -new Vector3(btn_chat_text.Size.x, 0f, 0f) + chatTextLabelOffset;
    }
}
