/*
 * Shows the chat blacklist as a scroll list built from the blacklist ChatData holds, with a count
 * against the configured maximum. Open draws the held list at once and then asks the server for a
 * fresh one. RefreshBlacklist is the public entry for redrawing after the list changes. Each row's
 * remove button is matched back to its row through viewList, and a delete request is sent for that
 * row's role.
 */
using System.Collections.Generic;

/// <summary>
/// 聊天黑名单: 列出屏蔽的玩家, 可移出
/// </summary>
public class ChatBlacklistMediator : BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_blacklist;
    private CLabel lbl_count;

    /// <summary>
    /// Rows in the same order as the scroll panel; RemoveBtnClick searches this list to find which
    /// row owns the clicked button.
    /// </summary>
    private List<ComponentChatBlacklistView> viewList = new List<ComponentChatBlacklistView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/chat/panel_chat_blacklist");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_blacklist = panel.GetCom("(ScrollPanel)spl_blacklist") as CScrollPanel;
        lbl_count = panel.GetCom("(Label)lbl_count") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.ChatBlacklistMediator);
        SetMaskActive(true);

        btn_close.SetClickDelegate(Close);
    }

    public override void Open()
    {
        base.Open();

        RefreshBlacklist();
        ChatData.Ins.SendBlackListsGet();
    }

    /// <summary>
    /// 黑名单变化后刷新列表
    /// </summary>
    public void RefreshBlacklist()
    {
        // Does nothing while the window is closed; Open calls it again when the window is shown.
        if (isNoOpen)
        {
            return;
        }

        spl_blacklist.ClearItem();
        viewList.Clear();
        List<BlacklistMessageVo> list = ChatData.Ins.GetBlacklist();
        foreach (BlacklistMessageVo vo in list)
        {
            ComponentChatBlacklistView view = spl_blacklist.AddItem<ComponentChatBlacklistView>();
            view.blacklistMessageVo = vo;
            view.UpdateInfo();
            view.btn_remove.SetClickDelegate(RemoveBtnClick);
            viewList.Add(view);
        }
        spl_blacklist.Reposition(true);

        // Example: 3 blocked roles with a configured maximum of 50 reads "3/50".
        lbl_count.Text = list.Count + "/" + Singleton<CurConfigManager>.Ins.MaxBlacklistCount;
    }

    private void RemoveBtnClick(CButton source)
    {
        foreach (ComponentChatBlacklistView view in viewList)
        {
            if (view.btn_remove == source)
            {
                // Only the delete request is sent; this method leaves the row in place until the
                // list is redrawn.
                ChatData.Ins.SendBlackListDel(view.blacklistMessageVo.roleId);
                return;
            }
        }
    }
}
