/*
 * Bridges the game and the channel SDK. It chooses between the built-in login and the SDK login
 * per platform and channel, and routes exit through either a confirm dialog or the SDK. It also
 * reads the channel id, sub id and network state reported by the SDK into Game and this instance.
 * The current SDK user is held in user and replaced by Reset.
 */
using UnityEngine;
using System;

public class ChannelMgr
{
    public static readonly ChannelMgr Ins = new ChannelMgr();
    public string orderid;
    private EPhoneNetState ePhoneNetState;
    public User user = new User();
    public ChannelMgr()
    {

    }
    public void Reset()
    {
        user = new User();
    }
    public void OpenLogin()
    {
        var b = MediatorManager.Ins.GetBaseMediator<LoginMediator>();
        b.Open();
        // The built-in login view is shown in the editor or when no channel is set; otherwise the
        // SDK login supplies the user.
        if (Game.Ins.isEditor || Game.Ins.eChannel == EChannel.none)
        {
            b.ShowMeLogin();
        }
    }
    public void LoginSdk()
    {
        OpenLogin();
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Game.Ins.eChannel != EChannel.none)
            {
                SdkMgr.Ins.Login(string.Empty);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Game.Ins.eChannel != EChannel.none)
            {
                // On iOS the SDK is initialized instead when isIosHadInit is false; Login is not
                // called in that branch.
                if (Game.Ins.isIosHadInit)
                {
                    SdkMgr.Ins.Login(string.Empty);
                }
                else
                {
                    SdkMgr.Ins.Init(string.Empty);
                }
            }
        }
    }
    public void Exit()
    {
        if (Game.Ins.eChannel == EChannel.none)
        {
            MediatorManager.Ins.OpenSysPopUpMediatorTwo("您确定要退出游戏吗?", SdkMgr.Ins.OnGameExit, null, "退出游戏");
        }
        else
        {
            SdkMgr.Ins.Exit();
        }
    }
    /// <summary>
    /// The channel and sub strings must be empty or integer text, since int.Parse throws
    /// FormatException on anything else; eChannel is assigned only after both parse.
    /// </summary>
    internal void GetChannelId()
    {
        EChannel channel;
        string channelStr = string.Empty;
        if (Game.Ins.isNoSdk)
        {
            Game.Ins.eChannel = EChannel.none;
            return;
        }
        channelStr = SdkMgr.Ins.GetChannelId();
        if (channelStr.Equals(string.Empty))
        {
            channel = EChannel.none;
        }
        else
        {
            // Example: "3" becomes (EChannel)3, whether or not the enum names that value.
            channel = (EChannel)int.Parse(channelStr);
        }
        channelStr = SdkMgr.Ins.GetSub();
        if (channelStr.Equals(string.Empty))
        {
            Game.Ins.sub = 0;
        }
        else
        {
            Game.Ins.sub = int.Parse(channelStr);
        }
        Game.Ins.eChannel = channel;
    }
    public int GetPhoneNetState()
    {
        return (int)ePhoneNetState;
    }
    public void WifiChanged(string state)
    {
        // The state arrives as text and is cast to EPhoneNetState without a range check.
        int iState = GameUtil.IntParse(state);
        ePhoneNetState = (EPhoneNetState)iState;
    }
}
