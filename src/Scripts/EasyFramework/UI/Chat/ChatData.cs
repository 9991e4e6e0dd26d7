/*
 * Holds the client's chat state: chat lists per channel keyed by chat type, a queue of system
 * messages for the marquee, the blacklist keyed by role id, and an unread flag. Incoming chats are
 * checked against the blacklist and wrapped as ChatVo items. They then go through Enqueue, which
 * decides whether to show the time, trims the channel to its configured size and notifies
 * chatEnqueueDelegate. Adding a role to the blacklist also strips that role's stored chats. The
 * send methods only build request objects and hand them to NetManager. Reset clears everything,
 * including listeners.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 聊天数据: 各频道的聊天、跑马灯队列、黑名单
/// </summary>
public class ChatData : BaseData
{
    /// <summary>
    /// 有新聊天进入频道 (主界面聊天条、聊天界面)
    /// </summary>
    public Action<ChatVo> chatEnqueueDelegate;

    /// <summary>
    /// Each list is appended in Enqueue and trimmed from its front, so index 0 is the oldest entry
    /// kept.
    /// </summary>
    private Dictionary<int, List<ChatVo>> dicChatType_List = new Dictionary<int, List<ChatVo>>();
    /// <summary>
    /// Holds system chats only, capped by MaxMarqueeQueueCount.
    /// </summary>
    private Queue<ChatVo> marqueeQueue = new Queue<ChatVo>();
    private Dictionary<long, BlacklistMessageVo> dicRoleId_Blacklist = new Dictionary<long, BlacklistMessageVo>();
    /// <summary>
    /// Set when a chat arrives while ChatMediator is closed; cleared by ReadChats or Reset.
    /// </summary>
    private bool hasNewChat = false;

    /// <summary>
    /// Matches six-hex-digit colour tags such as [ff0000] and the closing [-] tag.
    /// </summary>
    private static readonly Regex colorTagRegex = new Regex(@"\[[0-9a-fA-F]{6}\]|\[-\]");

    public static ChatData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<ChatData>();
        }
    }

    public override void Reset()
    {
        dicChatType_List.Clear();
        marqueeQueue.Clear();
        dicRoleId_Blacklist.Clear();
        hasNewChat = false;

        // Listeners are dropped too, so views must subscribe again after a reset.
        chatEnqueueDelegate = null;
    }

    #region 聊天
    /// <summary>
    /// 连上聊天服务器后取到的最近聊天: 按发送时间加入各频道, 已有的 (重连或重复取) 不再加入
    /// </summary>
    public void UpdateChats(List<ChatMessageVo> chatList)
    {
        // Chats are collected and sorted before any Enqueue. Each channel then receives them in
        // SortUtil order, and the time-gap check compares true neighbours.
        List<ChatVo> list = new List<ChatVo>();
        foreach (ChatMessageVo messageVo in chatList)
        {
            // Null entries, blacklisted senders and chats already stored in their channel are
            // skipped.
            if (messageVo != null && !IsInBlacklist(messageVo.sendRoleId) && !HasChat(messageVo))
            {
                list.Add(new ChatVo(messageVo));
            }
        }
        SortUtil.Sort(list);

        foreach (ChatVo vo in list)
        {
            Enqueue(vo);
        }
    }

    private bool HasChat(ChatMessageVo messageVo)
    {
        List<ChatVo> list;
        if (!dicChatType_List.TryGetValue(messageVo.chatType, out list))
        {
            return false;
        }
        // The same sender, send time and text count as the same chat; the check is a linear scan
        // of that channel.
        return list.Exists(vo => vo.messageVo.sendRoleId == messageVo.sendRoleId
            && vo.messageVo.sendDateTime == messageVo.sendDateTime
            && vo.messageVo.sendText == messageVo.sendText);
    }

    /// <summary>
    /// 新的一条聊天 (推送或自己发出的)
    /// </summary>
    public void AddChat(ChatMessageVo messageVo)
    {
        if (messageVo == null || IsInBlacklist(messageVo.sendRoleId))
        {
            return;
        }

        ChatVo vo = new ChatVo(messageVo);

        // System chats go into both the marquee queue and the System channel list.
        if ((EChatType)messageVo.chatType == EChatType.System)
        {
            //系统信息同时进跑马灯
            marqueeQueue.Enqueue(vo);
            int maxMarquee = Singleton<CurConfigManager>.Ins.MaxMarqueeQueueCount;
            // A cap of zero or less means no marquee limit; the oldest entries are dropped first.
            while (maxMarquee > 0 && marqueeQueue.Count > maxMarquee)
            {
                marqueeQueue.Dequeue();
            }
        }

        // Whether or not the chat window is open, the chat still enters its channel below.
        if (!MediatorManager.Ins.GetBaseMediator<ChatMediator>().IsOpen)
        {
            hasNewChat = true;
        }

        Enqueue(vo);
    }

    private void Enqueue(ChatVo vo)
    {
        int chatType = vo.messageVo.chatType;
        List<ChatVo> list;
        if (!dicChatType_List.TryGetValue(chatType, out list))
        {
            list = new List<ChatVo>();
            dicChatType_List.Add(chatType, list);
        }

        if (list.Count == 0)
        {
            vo.includeTime = true;
        }
        else
        {
            TimeSpan span = vo.messageVo.sendDateTime - list[list.Count - 1].messageVo.sendDateTime;
            // With ChatShowTimeInterval 60, a chat sent 45 seconds after the previous one in that
            // channel hides its time, and one sent 60 seconds after shows it.
            vo.includeTime = span.TotalSeconds >= Singleton<CurConfigManager>.Ins.ChatShowTimeInterval;
        }

        list.Add(vo);

        int maxCount = GetMaxCount((EChatType)chatType);
        // Trims from the front, so the newest entry always survives. A limit of zero keeps
        // everything. Example: a cap of 50 with 51 entries drops the first one.
        while (maxCount > 0 && list.Count > maxCount)
        {
            list.RemoveAt(0);
        }

        // Listeners are told only after trimming, so reading the channel inside the callback sees
        // its final state.
        if (chatEnqueueDelegate != null)
        {
            chatEnqueueDelegate(vo);
        }
    }

    private int GetMaxCount(EChatType chatType)
    {
        switch (chatType)
        {
            case EChatType.System:
                return Singleton<CurConfigManager>.Ins.ChatSystemQueueCount;
            case EChatType.World:
            case EChatType.Country:
                return Singleton<CurConfigManager>.Ins.ChatWorldCountryQueueCount;
            case EChatType.Private:
                return Singleton<CurConfigManager>.Ins.ChatPrivateQueueCount;
            // Other chat types get no cap and are never trimmed.
            default:
                return 0;
        }
    }

    /// <summary>
    /// 全部频道的聊天, 按发送时间排序
    /// </summary>
    public List<ChatVo> GetChatVoList()
    {
        List<ChatVo> list = new List<ChatVo>();
        foreach (List<ChatVo> chatList in dicChatType_List.Values)
        {
            list.AddRange(chatList);
        }
        // Channels are merged and then sorted together, since separate lists do not interleave by
        // themselves.
        SortUtil.Sort(list);
        return list;
    }

    /// <summary>
    /// 一个频道的聊天, 按发送时间排序
    /// </summary>
    public List<ChatVo> GetChatVoList(EChatType chatType)
    {
        List<ChatVo> list = new List<ChatVo>();
        List<ChatVo> chatList;
        if (dicChatType_List.TryGetValue((int)chatType, out chatList))
        {
            // A copy in stored order with no sort here; changing the returned list leaves the
            // channel untouched.
            list.AddRange(chatList);
        }
        return list;
    }

    public ChatVo MarqueeDequeue()
    {
        // A null result means nothing is waiting for the marquee.
        if (marqueeQueue.Count > 0)
        {
            return marqueeQueue.Dequeue();
        }
        return null;
    }

    /// <summary>
    /// 聊天界面没打开时来了新聊天
    /// </summary>
    public bool HasRedPoint()
    {
        return hasNewChat;
    }

    /// <summary>
    /// 聊天界面打开, 新聊天已读
    /// </summary>
    public void ReadChats()
    {
        hasNewChat = false;
    }

    /// <summary>
    /// 量出聊天文字(去掉颜色标记)的显示大小, 供气泡和列表排版.
    /// fitText: 宽度随文字 (玩家聊天气泡), 否则用标签本身的宽度 (系统信息)
    /// </summary>
    public Vector2 PrintEmoji(UILabel label, bool fitText)
    {
        // Colour tags are stripped first so they add no width.
        string text = label.text == null ? string.Empty : colorTagRegex.Replace(label.text, string.Empty);
        // A font size or width of zero or less falls back to 20 and 400.
        int fontSize = label.fontSize > 0 ? label.fontSize : 20;
        float maxWidth = label.width > 0 ? label.width : 400;
        float lineHeight = fontSize + label.spacingY;

        int lineCount = 0;
        float widest = 0f;
        foreach (string line in text.Split('\n'))
        {
            // Every character is taken as one font size wide. Example: with font 20 and width 400,
            // a 30-character line is 600 wide, counts as ceil(600/400)=2 lines and adds 400 to
            // widest.
            float lineWidth = line.Length * fontSize;
            // An empty line still counts as one line.
            lineCount += Mathf.Max(1, Mathf.CeilToInt(lineWidth / maxWidth));
            widest = Mathf.Max(widest, Mathf.Min(lineWidth, maxWidth));
        }

        // Height is lineCount times (fontSize + spacingY); two lines at size 20 with spacing 4
        // give 48.
        return new Vector2(fitText ? widest : maxWidth, lineCount * lineHeight);
    }

    public void SendGetChats()
    {
        // Without a current role the request still goes out with the default roleId and camp.
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        GetChatsSendVo vo = new GetChatsSendVo();
        if (role != null)
        {
            vo.roleId = role.roleid;
            vo.camp = role.camp;
        }
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 发送聊天, 空文字不发
    /// </summary>
    public bool SendChat(EChatType chatType, long receiveRoleId, string text)
    {
        // Empty or whitespace-only text is refused; the text actually sent is trimmed.
        if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
        {
            return false;
        }
        // A private chat needs a receiver; every other channel sends receiver 0.
        if (chatType == EChatType.Private && receiveRoleId == 0)
        {
            return false;
        }

        SendChatSendVo vo = new SendChatSendVo();
        vo.chatType = (int)chatType;
        vo.receiveRoleId = chatType == EChatType.Private ? receiveRoleId : 0;
        vo.sendText = text.Trim();
        NetManager.Ins.SendSocket(vo);
        return true;
    }

    public void SendChatUserInfo(long roleId)
    {
        ChatUserInfoSendVo vo = new ChatUserInfoSendVo();
        vo.roleId = roleId;
        NetManager.Ins.SendSocket(vo);
    }
    #endregion

    #region 黑名单
    public void UpdateBlacklist(List<BlacklistMessageVo> blacklists)
    {
        // Replaces the whole blacklist; each entry added also strips that role's stored chats.
        dicRoleId_Blacklist.Clear();
        foreach (BlacklistMessageVo vo in blacklists)
        {
            AddBlacklist(vo);
        }
    }

    /// <summary>
    /// 加入黑名单: 他的聊天从各频道移除, 以后也不再显示
    /// </summary>
    public void AddBlacklist(BlacklistMessageVo blacklistMessageVo)
    {
        if (blacklistMessageVo == null)
        {
            return;
        }
        // The indexer is used, so adding a role already listed just updates its entry.
        dicRoleId_Blacklist[blacklistMessageVo.roleId] = blacklistMessageVo;

        foreach (List<ChatVo> list in dicChatType_List.Values)
        {
            // Chats already in the channels are removed now; the IsInBlacklist checks in AddChat
            // and UpdateChats block later ones.
            list.RemoveAll(vo => vo.messageVo.sendRoleId == blacklistMessageVo.roleId);
        }
    }

    public void DelBlacklist(long roleId)
    {
        // Chats removed earlier are not restored; only later chats from the role show again.
        dicRoleId_Blacklist.Remove(roleId);
    }

    public bool IsInBlacklist(long roleId)
    {
        // Role id 0 is never treated as blacklisted, so messages with sender id 0 always pass.
        return roleId != 0 && dicRoleId_Blacklist.ContainsKey(roleId);
    }

    public List<BlacklistMessageVo> GetBlacklist()
    {
        // Returns a copy, so callers cannot change the dictionary through it.
        return new List<BlacklistMessageVo>(dicRoleId_Blacklist.Values);
    }

    public void SendBlackListsGet()
    {
        NetManager.Ins.SendSocket(new BlackListsGetSendVo());
    }

    /// <summary>
    /// 请求加入黑名单; 已满 (MaxBlacklistCount) 或已在其中则不发
    /// </summary>
    public bool SendBlackListAdd(long roleId)
    {
        int max = Singleton<CurConfigManager>.Ins.MaxBlacklistCount;
        // A max of zero or less means no limit. Example: a max of 50 with 50 entries refuses the
        // request. The local count changes only when the reply reaches AddBlacklist.
        if (IsInBlacklist(roleId) || (max > 0 && dicRoleId_Blacklist.Count >= max))
        {
            return false;
        }
        BlackListAddSendVo vo = new BlackListAddSendVo();
        vo.roleId = roleId;
        NetManager.Ins.SendSocket(vo);
        return true;
    }

    public void SendBlackListDel(long roleId)
    {
        // There is no local check; the entry is removed only when the delete reply arrives.
        BlackListDelSendVo vo = new BlackListDelSendVo();
        vo.roleId = roleId;
        NetManager.Ins.SendSocket(vo);
    }
    #endregion
}
