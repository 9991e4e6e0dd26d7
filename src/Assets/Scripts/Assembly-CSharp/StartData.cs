/*
 * Holds client version numbers and the server's app info, and builds the login, register and
 * app-info requests sent over the socket. CheckAppVersion compares the local codeVersion with the
 * one in appInfoMessageVo. On a mismatch it shows an update prompt; on iOS the confirm opens
 * apkUrl and exits, and on other platforms it starts a download. On a match it hands control back
 * to StartMediator.OnAppVersion.
 */
using UnityEngine;
using LANDETOR.Net;

public class StartData : BaseData
{
	public AppInfoMessageVo appInfoMessageVo;
	public int artVersion;
	public const string playerVersion = "1.7.";
	public int csvVersion = 3;
	public int codeVersion = 3;
	public string download = string.Empty;

	public static StartData Ins {
		get {
			return DataManager.Ins.GetBaseData<StartData> ();
		}
	}

	public override void Reset ()
	{
		download = string.Empty;
	}

	/// <summary>
	/// Logs in through the channel account: user id, token and extra message come from the channel
	/// user, not from a typed name and password.
	/// </summary>
	public void LoginPlatform ()
	{
		LoginSendVo loginSendVo = new LoginSendVo ();
		loginSendVo.channel = Game.Ins.GetChannelInt();
		loginSendVo.subChannel = Game.Ins.sub;
		User user = ChannelMgr.Ins.user;
		loginSendVo.userid = user.userid;
		loginSendVo.token = user.token;
		loginSendVo.extraMessage = user.extraMessage;
		NetManager.Ins.SendSocket (loginSendVo);
	}

	public void Login (string username, string pwd)
	{
		LoginSendVo loginSendVo = new LoginSendVo ();
		loginSendVo.username = username;
		loginSendVo.pwd = pwd;
		loginSendVo.channel = Game.Ins.GetChannelInt();
		loginSendVo.subChannel = Game.Ins.sub;
		NetManager.Ins.SendSocket (loginSendVo);
	}

	public void Register (string username, string pwd)
	{
		RegisterSendVo registerSendVo = new RegisterSendVo ();
		registerSendVo.channel = Game.Ins.GetChannelInt();
		registerSendVo.username = username;
		registerSendVo.pwd = pwd;
		NetManager.Ins.SendSocket (registerSendVo);
	}

	public void SendAppInfo ()
	{
		AppInfoSendVo appInfoSendVo = new AppInfoSendVo ();
		appInfoSendVo.channel = (int)Game.Ins.eChannel;
		NetManager.Ins.SendSocket (appInfoSendVo);
	}

	internal void CheckAppVersion ()
	{
		// appInfoMessageVo must already be set when this runs, or reading codeVersion throws.
		if (codeVersion != appInfoMessageVo.codeVersion) {
			MediatorManager.Ins.OpenSysPopUpMediatorOne (Singleton<Language>.Ins.appVersionLow + appInfoMessageVo.tips2, SureAppVersionLow, Singleton<Language>.Ins.update);
		} else {
			MediatorManager.Ins.GetBaseMediator<StartMediator>().OnAppVersion();
		}
	}

	private void SureAppVersionLow ()
	{
		if (SysUtil.isIos) {
			Application.OpenURL (appInfoMessageVo.apkUrl);
			SdkMgr.Ins.OnGameExit ();
		} else {
			Game.Ins.StartDownloadDll_android ();
		}
	}

	internal int GetCsvVersion ()
	{
		return csvVersion;
	}

	internal int GetArtVersion ()
	{
		return artVersion;
	}
}
