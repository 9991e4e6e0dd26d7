/*
 * Popup showing a clicked chat sender's portrait, name, level and power, placed at the screen
 * point of the click. OpenAtPosition stores the chat and the position, and Open reads both. Open
 * fills in what the chat message already carries, blanks level and power, and requests those from
 * the server; ShowUserInfo fills them in when the reply arrives. The buttons pass the sender on to
 * private chat, the blacklist or the role detail request.
 */
using UnityEngine;

/// <summary>
/// 聊天中点击他人头像弹出的玩家信息: 私聊、加入黑名单、查看详情
/// </summary>
public class ChatRoleInfoMediator : BaseMediator
{
    private CGameObject go_content;
    private CSprite sp_portrait;
    private CLabel lbl_role_name;
    private CLabel lbl_role_level;
    private CLabel lbl_role_fighting;
    private CButton btn_private_chat;
    private CButton btn_blacklist;
    private CButton btn_detail;

    private ChatVo curChatVo;
    private Vector3 screenPosition;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/chat/panel_chat_role_info");
    }

    protected override void GetCom()
    {
        go_content = panel.GetCom("(GameObject)go_content");
        sp_portrait = panel.GetCom("(Sprite)sp_portrait") as CSprite;
        lbl_role_name = panel.GetCom("(Label)lbl_role_name") as CLabel;
        lbl_role_level = panel.GetCom("(Label)lbl_role_level") as CLabel;
        lbl_role_fighting = panel.GetCom("(Label)lbl_role_fighting") as CLabel;
        btn_private_chat = panel.GetCom("(Button)btn_private_chat") as CButton;
        btn_blacklist = panel.GetCom("(Button)btn_blacklist") as CButton;
        btn_detail = panel.GetCom("(Button)btn_detail") as CButton;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.ChatRoleInfoMediator);
        SetMaskActive(true);

        // Clicking the mask outside the content closes the popup.
        maskView.btn_mask.SetClickDelegate(Close);
        btn_private_chat.SetClickDelegate(PrivateChatBtnClick);
        btn_blacklist.SetClickDelegate(BlacklistBtnClick);
        btn_detail.SetClickDelegate(DetailBtnClick);
    }

    /// <summary>
    /// 在头像的屏幕位置旁打开
    /// </summary>
    public void OpenAtPosition(ChatVo chatVo, Vector3 position)
    {
        curChatVo = chatVo;
        screenPosition = position;
        Open();
    }

    public override void Open()
    {
        base.Open();

        // When no UI camera is current, the content stays where it was last placed.
        if (UICamera.currentCamera != null)
        {
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPosition);
            // Only x and y follow the click; the content keeps its own z.
            go_content.tf.position = new Vector3(worldPos.x, worldPos.y, go_content.tf.position.z);
        }

        ChatMessageVo messageVo = curChatVo.messageVo;
        // The image id is appended to the sprite prefix, so image id 5 gives "pic_ty_0003_05".
        sp_portrait.SetSpriteName("pic_ty_0003_0" + messageVo.sendRoleImageId);
        lbl_role_name.Text = messageVo.sendRoleName;
        // Cleared so that the previous sender's level and power do not show before ShowUserInfo
        // runs.
        lbl_role_level.Text = string.Empty;
        lbl_role_fighting.Text = string.Empty;

        ChatData.Ins.SendChatUserInfo(messageVo.sendRoleId);
    }

    /// <summary>
    /// 聊天玩家信息返回
    /// </summary>
    public void ShowUserInfo(ChatUserInfoMessageVo vo)
    {
        // Replies for a different sender are ignored, for example a late reply after the popup was
        // reopened on someone else.
        if (isNoOpen || curChatVo == null || curChatVo.messageVo.sendRoleId != vo.roleId)
        {
            return;
        }
        lbl_role_level.Text = vo.level.ToString();
        lbl_role_fighting.Text = vo.fighting.ToString();
    }

    private void PrivateChatBtnClick(CButton source)
    {
        // The popup closes first, then the chat window switches to a private chat with this
        // sender, or opens on it.
        Close();
        MediatorManager.Ins.GetBaseMediator<ChatMediator>().SetPrivateTarget(curChatVo.messageVo.sendRoleId, curChatVo.messageVo.sendRoleName);
    }

    private void BlacklistBtnClick(CButton source)
    {
        // The add request is sent, then the popup closes.
        ChatData.Ins.SendBlackListAdd(curChatVo.messageVo.sendRoleId);
        Close();
    }

    private void DetailBtnClick(CButton source)
    {
        RoleData.Ins.SendGetRoleDetail(curChatVo.messageVo.sendRoleId, 0);
        Close();
    }
}
