/*
 * Keeps the login session's state (current user, server list, role list and announcements) and
 * drives announcement playback. ShowNotices copies the stored notices into a queue and shows the
 * first one through NoticeMediator. Each later ShowNextNotice call shows the next, and once the
 * queue is empty the notice window is closed. SendServerReq asks for the server list, and the
 * reply is stored here through SetAllServers.
 */
using System.Collections.Generic;

public class LoginData : BaseData{

	private UserMessageVo curUserMessageVo;
	private List<ServerMessageVo> serverMessageList = new List<ServerMessageVo>();
	private List<RoleMessageVo> roleMessageList = new List<RoleMessageVo>();
	private List<NoticeMessageVo> noticeMessageList = new List<NoticeMessageVo> ();
    private Queue<NoticeMessageVo> noticesQueue = new Queue<NoticeMessageVo>();              //公告队列
	
	public static LoginData Ins
	{
		get{
			return DataManager.Ins.GetBaseData<LoginData>();
		}
	}

	/// <summary>
	/// Empties the lists in place, and the setters store the caller's list itself, so a list passed
	/// to a setter is emptied too.
	/// </summary>
	public void Clear()
	{
		serverMessageList.Clear();
		roleMessageList.Clear();
		noticeMessageList.Clear();
        noticesQueue.Clear();
        curUserMessageVo = null;
	}

	public void SetAllServers( List<ServerMessageVo> servers ){
		serverMessageList = servers;
	}
	public List<ServerMessageVo> GetAllServers()
	{
		return serverMessageList;
	}

	public void SetAllRoles(List<RoleMessageVo> roles)
	{
		roleMessageList = roles;
	}
    public List<RoleMessageVo> GetAllRoles()
    {
        return roleMessageList;
    }

	/// <summary>
	/// Skips null and any role the list already contains, so adding the same object twice keeps one
	/// entry.
	/// </summary>
	public void AddRole( RoleMessageVo role )
	{
        if (role == null)
        {
            return;
        }
        if (!roleMessageList.Contains(role))
        {
            roleMessageList.Add(role);
        }
	}
	
    public void SetNotices( List<NoticeMessageVo> notices )
    {
        noticeMessageList = notices;
    }

    public void SetCurUser(UserMessageVo userMessageVo)
    {
        this.curUserMessageVo = userMessageVo;
    }
    public UserMessageVo GetCurUser()
    {
        return curUserMessageVo;
    }

    /// <summary>
    /// Returns the first ';'-separated entry of the user's recent-server string, so "5;3;1" gives
    /// "5". It returns null when there is no user or the string is empty, and "" when the string
    /// starts with ';'.
    /// </summary>
    public string GetRecentFirst()
    {
        if (curUserMessageVo == null || string.IsNullOrEmpty(curUserMessageVo.recentServerIndexArr))
        {
            return null;
        }
        string[] recentServerIndexArr = curUserMessageVo.recentServerIndexArr.Split(';');
        return recentServerIndexArr[0];
    }

    //播放公告
    public void ShowNotices()
    {
        // Clearing first restarts playback from the first notice even if an earlier run was left
        // unfinished.
        noticesQueue.Clear();
        foreach (NoticeMessageVo noticeMessageVo in noticeMessageList)
        {
            noticesQueue.Enqueue(noticeMessageVo);
        }
        ShowNextNotice();
    }
    //播放下一个公告
    public void ShowNextNotice()
    {
        if (noticesQueue.Count > 0)
        {
            NoticeMessageVo noticeMessageVo = noticesQueue.Dequeue();
            MediatorManager.Ins.GetBaseMediator<NoticeMediator>().ShowNotice(noticeMessageVo);
        } else
        {
            MediatorManager.Ins.GetBaseMediator<NoticeMediator>().Close(null);
        }
    }

    //发送请求区服信息
    public void SendServerReq()
    {
        ServerReq serverReq = new ServerReq();
        serverReq.channel = Game.Ins.GetChannelInt();
        serverReq.subChannel = Game.Ins.sub;
        NetManager.Ins.SendSocket(serverReq);
    }
}
