/// <summary>
/// 黑名单列表中的一个玩家
/// </summary>
public class ComponentChatBlacklistView : BaseComponentView
{
    public CSprite sp_portrait;
    public CLabel lbl_role_name;
    public CButton btn_remove;
    /// <summary>
    /// Must be set before UpdateInfo, which reads it directly.
    /// </summary>
    public BlacklistMessageVo blacklistMessageVo;

    protected override void GetCom()
    {
        sp_portrait = panel.GetCom("(Sprite)sp_portrait") as CSprite;
        lbl_role_name = panel.GetCom("(Label)lbl_role_name") as CLabel;
        btn_remove = panel.GetCom("(Button)btn_remove") as CButton;
    }

    public void UpdateInfo()
    {
        // The sprite name is the fixed prefix plus imageId, so imageId 5 gives pic_ty_0003_05.
        sp_portrait.SetSpriteName("pic_ty_0003_0" + blacklistMessageVo.imageId);
        lbl_role_name.Text = blacklistMessageVo.roleName;
    }
}
