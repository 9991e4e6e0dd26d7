/*
 * Runs the start screen: it picks a server, connects to that server's login socket and walks
 * through the version checks that lead to font and atlas loading. In editor server mode, debug
 * buttons choose the server and a tap on the screen starts the connection. In every other mode
 * UpdateWin starts it at once. After the socket connects, an app-info request is sent and
 * StartData checks the code version. OnAppVersion then either checks the CSV version or, when not
 * persistent, loads fonts and atlases directly. Simulation mode skips the network and loads fonts
 * and atlases straight away.
 */
using UnityEngine;
using LANDETOR.Net;
using System.Collections.Generic;

public class StartMediator : BaseMediator
{
	/// <summary>
	/// SetServerEnum indexes this by (int)eServerID, so the order must follow the enum. Init labels
	/// only the first four buttons; the last name shows only through lbl_sever.
	/// </summary>
	private static string[] arrServer = new string[]{"外网正式服","外网商务服","内网服","模拟模式","编辑模式"};

	private CInput inputIp;
	private CButton btn_Touch;
	private CLabel lbl_tips;
	private CLabel lbl_ver;
	private CGameObject goDebug;
	private CLabel lbl_sever;
	private CTexture texBg;
	private bool isTouch = false;
	private Dictionary<CButton,EServerID> dic = new Dictionary<CButton,EServerID>();

	public override void LoadWin ()
	{
		GameObject prefab = LoadManager.Ins.LoadResourcesGoIns("prefab/panel_start");
		LoadWinComplete(prefab);
	}

	protected override void Init ()
	{
		SetFix(0);
		dic.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's buttons go
		// Buttons server1 to server4 map to EServerID values 0 to 3 in order; the map lets the
		// single click handler find each button's server.
		for (int i=0; i<4 ;i++) {
			CButton server = panel.GetCom ("(Button)server" + (i + 1)) as CButton;
			dic.Add(server,(EServerID)(i));
			server.SetClickDelegate (ClickDelegateServer);
			CLabel labelServer = panel.GetCom ("(Label)server" + (i + 1)) as CLabel;
			labelServer.Text = arrServer[i];
		}
		btn_Touch = panel.GetCom ("(Button)btn_Touch") as CButton;
		btn_Touch.SetClickDelegate (ClickDelegateTouchScreen);
		lbl_sever = panel.GetCom ("(Label)server") as CLabel;
		lbl_tips = panel.GetCom ("(Label)lbl_tips") as CLabel;
		lbl_ver = panel.GetCom ("(Label)lbl_ver") as CLabel;
		inputIp = panel.GetCom ("(Input)ip") as CInput;
		texBg = panel.GetCom("(Texture)bg") as CTexture;
		goDebug = panel.GetCom ("(GameObject)debug");
		lbl_ver.Text = string.Empty;
		lbl_tips.SetActive (false);
		if (Game.Ins.eServerID == EServerID.EDITOR) {
			goDebug.SetActive (true);
			lbl_sever.SetActive (true);
			SetServerEnum (EServerID.EDITOR);
			StartData.Ins.codeVersion = 1;
		} else {
			SetServerEnum(Game.Ins.eServerID);
			lbl_sever.SetActive (false);
			goDebug.SetActive (false);
			btn_Touch.SetActive (false);
		}
		texBg.uiTexture.mainTexture = Singleton<MemPoolManager>.Ins.textureBg;
	}

	private void ClickDelegateServer (CButton source)
	{
		SetServerEnum (dic [source]);
	}

	private void SetServerEnum (EServerID eServerID)
	{
		Game.Ins.SetSim (eServerID == EServerID.SIM);
		Game.Ins.eServerID = eServerID;
		inputIp.Text = Singleton<VestMgr>.Ins.GetLoginServerIp (eServerID);
		lbl_sever.Text = arrServer [(int)eServerID];
	}

	public override void UpdateWin ()
	{
		isTouch = false;
		if (Game.Ins.eServerID != EServerID.EDITOR) {
			ClickDelegateTouchScreen (null);
		}
	}

	private void ClickDelegateTouchScreen (CButton source)
	{
		// isTouch blocks a second connect or font load; UpdateWin clears it each time the window
		// is updated.
		if (isTouch) {
			return;
		}
		isTouch = true;
		goDebug.SetActive (false);
		if (!Game.Ins.isSim) {
			MediatorManager.Ins.OpenConnectMediator(Singleton<Language>.Ins.connectLogin_ConnectMediator);
			SocketManager.Ins.socketLogin.onSuccess = OnConnectSuccess;
			SocketManager.Ins.ConnectLogin (inputIp.Text);
		} else {
			Singleton<MemPoolManager>.Ins.InitFontAndAtlas ();
		}
	}

	private void OnConnectSuccess ()
	{
		// Cleared first, so a later successful connect on the login socket does not send the
		// app-info request a second time.
		SocketManager.Ins.socketLogin.onSuccess = null;
		StartData.Ins.SendAppInfo ();
	}

	public void OnAppInfo ()
	{
		BundleManager.Ins.InitUrl ();
		StartData.Ins.CheckAppVersion ();
	}

	public void OnAppVersion ()
	{
		if (Game.Ins.isPersistent) {
			HashManager.Ins.CheckCsvVersion ();
		} else {
			Singleton<MemPoolManager>.Ins.InitFontAndAtlas ();
		}
	}

	public override void Update (float deltaTime)
	{

	}
}
