/*
 * Chat window with four channel tabs, a scroll list of the selected channel's messages, and an
 * input row. The channel shown is held in curChatType. Switching tabs or choosing a private target
 * rebuilds the list from ChatData. Messages that arrive while the window is shown are appended
 * through chatEnqueueDelegate, which is subscribed in Open and removed in Close. Rows are laid out
 * by hand, each placed below the previous one using the running listHeight.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聊天界面: 系统/世界/国家/私聊频道, 发送聊天
/// </summary>
public class ChatMediator : BaseMediator
{
    private CButton btn_close;
    private CCheckbox cb_system;
    private CCheckbox cb_world;
    private CCheckbox cb_country;
    private CCheckbox cb_private;
    private CScrollPanel spl_chat;
    private CGameObject go_input;
    private CInput inp_chat;
    private CButton btn_send;
    private CLabel lbl_private_target;
    private CButton btn_blacklist;

    /// <summary>
    /// Defaults to World and is not reset on close, so reopening returns to the last channel.
    /// </summary>
    private EChatType curChatType = EChatType.World;
    /// <summary>
    /// Private chat target, sent along with every chat. Only SetPrivateTarget changes it, so it
    /// stays 0 until a player is chosen.
    /// </summary>
    private long privateRoleId = 0;
    private string privateRoleName = string.Empty;
    /// <summary>
    /// Running total of row heights. Each new row is placed at -listHeight, so this must return to
    /// 0 whenever the list is cleared.
    /// </summary>
    private float listHeight = 0f;
    private List<CCheckbox> checkboxList = new List<CCheckbox>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/chat/panel_chat");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        cb_system = panel.GetCom("(Checkbox)cb_system") as CCheckbox;
        cb_world = panel.GetCom("(Checkbox)cb_world") as CCheckbox;
        cb_country = panel.GetCom("(Checkbox)cb_country") as CCheckbox;
        cb_private = panel.GetCom("(Checkbox)cb_private") as CCheckbox;
        spl_chat = panel.GetCom("(ScrollPanel)spl_chat") as CScrollPanel;
        go_input = panel.GetCom("(GameObject)go_input");
        inp_chat = panel.GetCom("(Input)inp_chat") as CInput;
        btn_send = panel.GetCom("(Button)btn_send") as CButton;
        lbl_private_target = panel.GetCom("(Label)lbl_private_target") as CLabel;
        btn_blacklist = panel.GetCom("(Button)btn_blacklist") as CButton;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.ChatMediator);

        checkboxList.Clear();
        checkboxList.Add(cb_system);
        checkboxList.Add(cb_world);
        checkboxList.Add(cb_country);
        checkboxList.Add(cb_private);
        foreach (CCheckbox checkbox in checkboxList)
        {
            // Each checkbox gets the whole list as its group. ChatTypeStateChange reacts only to
            // the box that becomes checked.
            checkbox.SetGroup(checkboxList);
            checkbox.SetStateChange(ChatTypeStateChange);
        }

        btn_close.SetClickDelegate(Close);
        btn_send.SetClickDelegate(SendBtnClick);
        btn_blacklist.SetClickDelegate(BlacklistBtnClick);
    }

    public override void Open()
    {
        base.Open();

        // Removing before adding keeps a repeated Open from subscribing twice, which would append
        // each incoming message twice.
        ChatData.Ins.chatEnqueueDelegate -= ChatEnqueue;
        ChatData.Ins.chatEnqueueDelegate += ChatEnqueue;

        // After ReadChats, the main window's chat red dot is refreshed, but only if that window
        // has been initialised.
        ChatData.Ins.ReadChats();
        MainMediator mainMediator = MediatorManager.Ins.GetBaseMediator<MainMediator>();
        if (mainMediator.isInit)
        {
            mainMediator.RefreshChatRedPoint();
        }

        // Checking the tab can fire ChatTypeStateChange, which does nothing when the channel is
        // unchanged, so the list is rebuilt here explicitly.
        GetCheckbox(curChatType).IsChecked = true;
        RefreshChatList();
    }

    /// <summary>
    /// 私聊某个玩家 (聊天玩家信息界面)
    /// </summary>
    public void SetPrivateTarget(long roleId, string roleName)
    {
        privateRoleId = roleId;
        privateRoleName = roleName;
        // The channel changes before the private tab is ticked, so the state-change handler sees
        // no change and the list is rebuilt only once, below.
        curChatType = EChatType.Private;
        if (IsOpen)
        {
            cb_private.IsChecked = true;
            RefreshChatList();
        }
        else
        {
            // When the window is closed, Open ticks the private tab and builds the list from
            // curChatType.
            Open();
        }
    }

    /// <summary>
    /// 聊天发送成功, 清空输入
    /// </summary>
    public void SendChatSuccess()
    {
        // The input is cleared only while the window is open.
        if (IsOpen)
        {
            inp_chat.Text = string.Empty;
        }
    }

    /// <summary>
    /// Any type other than System, Country or Private maps to the World tab.
    /// </summary>
    private CCheckbox GetCheckbox(EChatType chatType)
    {
        switch (chatType)
        {
            case EChatType.System:
                return cb_system;
            case EChatType.Country:
                return cb_country;
            case EChatType.Private:
                return cb_private;
            default:
                return cb_world;
        }
    }

    private void ChatTypeStateChange(CCheckbox checkbox, bool state)
    {
        // Unchecking the old tab also calls this handler; only the newly checked box matters.
        if (!state)
        {
            return;
        }

        // A box that matches none of the three branches below is taken as World, which covers
        // cb_world.
        EChatType chatType = EChatType.World;
        if (checkbox == cb_system)
        {
            chatType = EChatType.System;
        }
        else if (checkbox == cb_country)
        {
            chatType = EChatType.Country;
        }
        else if (checkbox == cb_private)
        {
            chatType = EChatType.Private;
        }

        if (chatType != curChatType)
        {
            curChatType = chatType;
            RefreshChatList();
        }
    }

    public void RefreshChatList()
    {
        spl_chat.ClearItem();
        listHeight = 0f;

        //系统频道不能发言
        go_input.SetActive(curChatType != EChatType.System);
        // The label text is privateRoleName, which stays empty until SetPrivateTarget sets a
        // target.
        lbl_private_target.SetActive(curChatType == EChatType.Private);
        lbl_private_target.Text = privateRoleName;

        foreach (ChatVo vo in ChatData.Ins.GetChatVoList(curChatType))
        {
            AddChatView(vo);
        }
        spl_chat.Reposition(true);
    }

    private void ChatEnqueue(ChatVo chatVo)
    {
        // Messages are dropped while the window is closed or when they belong to a channel other
        // than the one shown.
        if (!IsOpen || chatVo.messageVo.chatType != (int)curChatType)
        {
            return;
        }
        AddChatView(chatVo);
        spl_chat.Reposition(true);
    }

    private void AddChatView(ChatVo chatVo)
    {
        ComponentChatBaseView view;
        // System messages use the system row; every other channel uses the role row.
        if ((EChatType)chatVo.messageVo.chatType == EChatType.System)
        {
            view = spl_chat.AddItem<ComponentChatSystemView>();
        }
        else
        {
            view = spl_chat.AddItem<ComponentChatRoleView>();
        }
        view.chatVo = chatVo;
        // UpdateInfo runs before the row is positioned because it sets componentHeight. Example:
        // rows 40 and 60 high are placed at y 0 and -40, and listHeight ends at 100.
        view.UpdateInfo();
        view.go.transform.localPosition = new Vector3(0f, -listHeight, 0f);
        listHeight += view.componentHeight;
    }

    private void SendBtnClick(CButton source)
    {
        //没有内容或私聊没有对象时不发送
        ChatData.Ins.SendChat(curChatType, privateRoleId, inp_chat.Text);
    }

    private void BlacklistBtnClick(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<ChatBlacklistMediator>().Open();
    }

    public override void Close(CButton source = null)
    {
        // Unsubscribes before closing so that new messages stop reaching the closed window.
        ChatData.Ins.chatEnqueueDelegate -= ChatEnqueue;
        base.Close(source);
    }
}
