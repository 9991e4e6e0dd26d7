/*
 * Runs the login panel as three sections (account entry, the enter-game view and the server
 * picker), switched by toggling their root objects. FirstOpen hides all three and prefills the
 * account fields. LoginSuccess shows the enter view, picks a default server and starts
 * announcements. The server button sends a request through LoginData whose reply calls
 * ShowServers, which builds the recent list and the group tabs; choosing a group fills the full
 * list, and choosing any server stores it in selectServer and returns to the enter view. Entering
 * connects to that server's address and, once connected, either enters with an existing role there
 * or opens role creation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using LANDETOR.Net;

public class LoginMediator : BaseMediator
{
    //local
    private const string USE = "use";
    private const string PWD = "pwd";
    private const string USE_TXT = "testuser";
    private const string PWD_TXT = "111111";

    /// <summary>
    /// Inclusive length bounds, checked only on registration.
    /// </summary>
    private const int MIN_LENGTH = 4;
    private const int MAX_LENGTH = 20;
    /// <summary>
    /// Servers per group tab in the picker; ServerGroupChange also uses it as the slice size when
    /// filling the full list.
    /// </summary>
    private const int SERVER_GROUP_COUNT = 10;

    private CGameObject go_login;
    private CInput input_account;
    private CInput input_password;
    private CButton btn_register;
    private CButton btn_login;

    private CGameObject go_enter;
    private CButton btn_show_servers;
    private CSprite sp_enter_server_load;
    private CLabel lbl_enter_server_load;
    private CLabel lbl_server_num;
    private CLabel lbl_enter_server_name;
    private CButton btn_enter;
    private CButton btn_logout;
    private CButton btn_notice;

    private CGameObject go_server;
    private CButton btn_server_close;
    private CScrollPanel spl_recent_server_info;
    private CScrollPanel spl_all_server_group;
    private CScrollPanel spl_all_server_info;
    private CGameObject go_container;

    private CLabel lbl_ver;

    private CTexture texBg;

    //UI默认文本
    private CLabel lbl_d_account;
    private CLabel lbl_s_password;
    private CLabel lbl_d_register;
    private CLabel lbl_d_login;
    private CLabel lbl_d_clickserver;
    private CLabel lbl_d_logout;
    private CLabel lbl_d_title;
    private CLabel lbl_d_recent;
    private CLabel lbl_d_allserver;

    //服务器列表
    private List<RoleMessageVo> allRoles = new List<RoleMessageVo>();

    //全部服务器
    private List<ComponentServerInfoView> allServerViews = new List<ComponentServerInfoView>();

    //最近登录服务器
    private List<ServerMessageVo> recentServers = new List<ServerMessageVo>();
    /// <summary>
    /// The views currently in the recent and full lists are kept so the click handlers can map a
    /// pressed button back to its server.
    /// </summary>
    private List<ComponentServerInfoView> recentServerViews = new List<ComponentServerInfoView>();

    //区组标签
    private readonly List<CCheckbox> serverGroupCheckboxs = new List<CCheckbox>();
    /// <summary>
    /// Group views in creation order; index 0 is the tab labelled with the highest server numbers,
    /// and ServerGroupChange turns this index into a slice of the server list.
    /// </summary>
    private readonly List<ComponentServerGroupView> serverGroupViews = new List<ComponentServerGroupView>();

    //选择的区服
    private ServerMessageVo selectServer;
    private CTexture texBgSmall;
	private CLabel lbl_info;

    public LoginMediator(){
    }
    public override void LoadWin()
    {
        LoadWinPrefab("panel/system/panel_login");
    }

    #region
    protected override void GetCom()
    {
        // Each lookup name is the widget type in parentheses followed by the object name in the
        // panel prefab.
        this.go_login = this.panel.GetCom("(GameObject)go_login");
        this.input_account = this.panel.GetCom("(Input)input_account") as CInput;
        this.input_password = this.panel.GetCom("(Input)input_password") as CInput;
        this.btn_register = this.panel.GetCom("(Button)btn_register") as CButton;
        this.btn_login = this.panel.GetCom("(Button)btn_login") as CButton;
        this.go_enter = this.panel.GetCom("(GameObject)go_enter");
        this.btn_show_servers = this.panel.GetCom("(Button)btn_show_servers") as CButton;
        this.sp_enter_server_load = this.panel.GetCom("(Sprite)sp_enter_server_load") as CSprite;
        this.lbl_enter_server_load = this.panel.GetCom("(Label)lbl_enter_server_load") as CLabel;
        this.lbl_server_num = this.panel.GetCom("(Label)lbl_server_num") as CLabel;
        this.lbl_enter_server_name = this.panel.GetCom("(Label)lbl_enter_server_name") as CLabel;
        this.btn_enter = this.panel.GetCom("(Button)btn_enter") as CButton;
        this.btn_logout = this.panel.GetCom("(Button)btn_logout") as CButton;
        this.btn_notice = this.panel.GetCom("(Button)btn_notice") as CButton;
        this.go_server = this.panel.GetCom("(GameObject)go_server");
        this.btn_server_close = this.panel.GetCom("(Button)btn_server_close") as CButton;
        this.spl_recent_server_info = this.panel.GetCom("(ScrollPanel)spl_recent_server_info") as CScrollPanel;
        this.spl_all_server_group = this.panel.GetCom("(ScrollPanel)spl_all_server_group") as CScrollPanel;
        this.spl_all_server_info = this.panel.GetCom("(ScrollPanel)spl_all_server_info") as CScrollPanel;
        this.go_container = this.panel.GetCom("(GameObject)go_container");
        this.lbl_ver = this.panel.GetCom("(Label)lbl_ver") as CLabel;
		this.lbl_info = this.panel.GetCom("(Label)lbl_info") as CLabel;
        this.texBg = this.panel.GetCom("(Texture)bg") as CTexture;
        this.texBgSmall = this.panel.GetCom("(Texture)bg_small") as CTexture;
        this.lbl_d_account = this.panel.GetCom("(Label)lbl_d_account") as CLabel;
        this.lbl_s_password = this.panel.GetCom("(Label)lbl_s_password") as CLabel;
        this.lbl_d_register = this.panel.GetCom("(Label)lbl_d_register") as CLabel;
        this.lbl_d_login = this.panel.GetCom("(Label)lbl_d_login") as CLabel;
        this.lbl_d_clickserver = this.panel.GetCom("(Label)lbl_d_clickserver") as CLabel;
        this.lbl_d_logout = this.panel.GetCom("(Label)lbl_d_logout") as CLabel;
        this.lbl_d_title = this.panel.GetCom("(Label)lbl_d_title") as CLabel;
        this.lbl_d_recent = this.panel.GetCom("(Label)lbl_d_recent") as CLabel;
        this.lbl_d_allserver = this.panel.GetCom("(Label)lbl_d_allserver") as CLabel;
    }
    #endregion
    /// <summary>
    /// Shows the account section, which FirstOpen hides.
    /// </summary>
    internal void ShowMeLogin()
    {
        this.go_login.SetActive(true);
    }
    /// <summary>
    /// Reads LoginData on every access, so every use here sees the latest list stored by the
    /// server-list reply.
    /// </summary>
    private List<ServerMessageVo> allServers
    {
        get
        {
            return LoginData.Ins.GetAllServers();
        }
    }
    protected override void Init()
    {
        // Widgets are fetched before any of them is configured below.
        GetCom();
        SetFix(3);
        SetMaskActive(false);
        InitDefault();
        this.btn_register.SetClickDelegate(RegisterBtnClick);
        this.btn_login.SetClickDelegate(LoginBtnClick);
        this.btn_show_servers.SetClickDelegate(ShowServersBtnClick);
        this.btn_enter.SetClickDelegate(EnterBtnClick);
        this.btn_notice.SetClickDelegate(NoticeBtnClick);
        this.btn_server_close.SetClickDelegate(ServerCloseBtnClick);
        // Logout stays hidden, and no click handler is attached to it here.
        this.btn_logout.SetActive(false);
		this.lbl_info.Text = Singleton<VestMgr>.Ins.GetISBN ();
    }

    #region
    public override void InitFontSettingKorea()
    {

    }
    private void InitDefault()
    {
        this.lbl_d_account.Text = Language.GetTextByLanguageId(747);
        this.lbl_s_password.Text = Language.GetTextByLanguageId(748);
        this.lbl_d_register.Text = Language.GetTextByLanguageId(749);
        this.lbl_d_login.Text = Language.GetTextByLanguageId(750);
        this.lbl_d_clickserver.Text = Language.GetTextByLanguageId(751);
        this.lbl_d_logout.Text = Language.GetTextByLanguageId(752);
        this.lbl_d_title.Text = Language.GetTextByLanguageId(753);
        this.lbl_d_recent.Text = Language.GetTextByLanguageId(754);
        this.lbl_d_allserver.Text = Language.GetTextByLanguageId(755);
    }
    #endregion
    public override void Open()
    {
        base.Open();
        // The background loads asynchronously; LoadDelegateTexture applies it and then reports
        // progress complete.
        BundleManager.Ins.LoadTexture(PathUtil.GetTextureRelativePath("vest/login"), LoadDelegateTexture);
        SoundManager.Ins.bgmPlayer.Play("denglu");
    }
    /// <summary>
    /// Clears the background texture that Open loaded.
    /// </summary>
    protected override void UnloadBigRes()
    {
        texBg.uiTexture.mainTexture = null;
    }
    /// <summary>
    /// Progress completion is reported whether or not the asset loaded; with a null asset the
    /// background keeps whatever texture it had.
    /// </summary>
    void LoadDelegateTexture(string interim, UnityEngine.Object asset)
    {
        if (asset != null)
        {
            texBg.uiTexture.mainTexture = asset as Texture;
        }
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().ProgressComplete();
    }
    /// <summary> 首次打开(在open方法之前)</summary>
    protected override void FirstOpen()
    {
        // Resets views, selection and visibility so the panel starts with all three sections
        // hidden until ShowMeLogin or LoginSuccess shows one.
        allServerViews.Clear();

        recentServerViews.Clear();

        serverGroupViews.Clear();

        this.selectServer = null;
        this.go_login.SetActive(false);
        this.go_enter.SetActive(false);
        this.go_server.SetActive(false);

        // PlayerPrefs.GetString returns an empty string for a missing key, so a first run falls
        // back to the built-in values.
        string str = PlayerPrefs.GetString(USE);
		if( str == string.Empty ){
			str = USE_TXT;		
		}
		this.input_account.Text = str;	
		str = PlayerPrefs.GetString(PWD);
		if( str == string.Empty ){
			str = PWD_TXT;		
		}
		this.input_password.Text = str;

        //直接进角色创建
		if( Game.Ins.isSim ){
            RoleMessageVo roleMessageVo = new RoleMessageVo();
            roleMessageVo.rolename = "本地模拟";
			MediatorManager.Ins.RoleEntry();
			MediatorManager.Ins.EntryBattleField(1);
		}

		ShowVersion();

		Singleton<EffectManager>.Ins.PlayUiEffect("denglujiemian", this.panel.go.transform, this.btn_enter.GetWidget(), 0, false);
    }
    #region
    /// <summary>
    /// Emptiness is checked first, then both account and password must be 4 to 20 characters
    /// inclusive. A 3-character account or a 21-character password only shows the length tip and
    /// sends nothing.
    /// </summary>
    private void RegisterBtnClick(CButton source = null)
    {
        string account = this.input_account.Text;
        string password = this.input_password.Text;
        if (account == String.Empty) {
            MediatorManager.Ins.OpenTipsMediator ("请输入账号");
            return;
        }
        if (password == String.Empty) {
            MediatorManager.Ins.OpenTipsMediator ("请输入密码");
            return;
        }
        if (MIN_LENGTH <= account.Length && 
		    account.Length <= MAX_LENGTH && 
		    MIN_LENGTH <= password.Length && 
		    password.Length <= MAX_LENGTH) {
            StartData.Ins.Register(account, password);
        } else
        {
            MediatorManager.Ins.OpenTipsMediator("您输入的账号或密码长度不正确。长度限制是" + MIN_LENGTH + "到" + MAX_LENGTH + "位");
        }
    }

    /// <summary>
    /// Only emptiness is checked here; the 4 to 20 length rule applies to registration alone.
    /// </summary>
    private void LoginBtnClick(CButton source = null)
    {
        if (this.input_account.Text == String.Empty)
        {
            MediatorManager.Ins.OpenTipsMediator("请输入账号");
            return;
        }
        if (this.input_password.Text == String.Empty)
        {
            MediatorManager.Ins.OpenTipsMediator("请输入密码");
            return;
        }
		
		PlayerPrefs.SetString(USE, this.input_account.Text);
		PlayerPrefs.SetString(PWD, this.input_password.Text);

        StartData.Ins.Login(this.input_account.Text, this.input_password.Text);
    }

    /// <summary>
    /// The picker is not opened here; ShowServers runs when the server-list reply arrives.
    /// </summary>
    private void ShowServersBtnClick(CButton source)
    {
        LoginData.Ins.SendServerReq();
    }

    private void EnterBtnClick(CButton source)
    {
        ConnectGameServer();
    }

    private void NoticeBtnClick(CButton source)
    {
        // Replays all announcements from the first.
        LoginData.Ins.ShowNotices();
    }

    /// <summary>
    /// Also called after a server is picked, to return from the picker to the enter view.
    /// </summary>
    private void ServerCloseBtnClick(CButton source = null)
    {
        this.go_enter.SetActive(true);
        this.go_server.SetActive(false);
    }

    /// <summary>
    /// Runs when a group tab changes state, and only a tab turning on rebuilds the full list. Group
    /// 0 takes the first m = count % 10 servers from index 0 (all 10 when m is 0), and group i &gt;
    /// 0 starts after it at m + (i-1)*10. With 23 servers m is 3, so group 0 shows indices 0-2,
    /// group 1 shows 3-12 and group 2 shows 13-22.
    /// </summary>
    private void ServerGroupChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            int m = allServers.Count % SERVER_GROUP_COUNT;
            for (int i = 0; i < serverGroupViews.Count; i++)
            {
                if (checkbox == serverGroupViews[i].cb_server_group)
                {
                    // The old slice's views are removed before the new slice is added, so
                    // allServerViews matches what the scroll panel shows.
                    spl_all_server_info.ClearItem();
                    allServerViews.Clear();
                    int BeginIndex = 0;
                    int AddCount = 0;
                    if (i == 0)
                    {
                        BeginIndex = 0;                     
                        if (m == 0)
                        {
                            AddCount = SERVER_GROUP_COUNT;
                        } else
                        {
                            AddCount = m;
                        }

                    } else
                    {
                        if (m == 0)
                        {
                            BeginIndex = i * SERVER_GROUP_COUNT;
                        }
                        else
                        {
                            BeginIndex = m + (i -1) * SERVER_GROUP_COUNT;
                        }
                        
                        AddCount = SERVER_GROUP_COUNT;
                    }
                    for (int j = 0; j < AddCount; j++)
                    {
                        int index = BeginIndex + j;
                        // Guards the slice end in case it runs past the list.
                        if (index < allServers.Count)
                        {
                            ComponentServerInfoView view = spl_all_server_info.AddItem<ComponentServerInfoView>();
                            view.serverMessageVo = allServers[index];
                            view.UpdateData();
                            // Marks the server when any of the user's roles lives on it; one match
                            // is enough.
                            foreach (RoleMessageVo role in allRoles)
                            {
                                if (view.serverMessageVo.serverIndex == role.serverIndex)
                                {
                                    view.sp_server_info_has_role.SetActive(true);
                                    break;
                                }
                            }
                            // Each view's click goes to ClickAllServerInfoBtn, which finds the
                            // view again by its button.
                            view.btn_server_info.SetClickDelegate(ClickAllServerInfoBtn);
                            allServerViews.Add(view);
                        }
                    }
                    spl_all_server_info.Reposition(true);
                    break;
                }
            }
        }
		// Runs on every state change, including a tab turning off. The child count is halved with
		// integer division, so 5 children give a height of 2 times gridHeight.
		go_container.GetWidget().height = (int)((spl_all_server_info.gridChildCount/2) * spl_all_server_info.gridHeight);

    }
    /// <summary>
    /// Matches the pressed button against the recent views to find its server, then closes the
    /// picker and shows the choice on the enter view.
    /// </summary>
    private void ClickRecentServerInfoBtn(CButton source)
    {
        foreach (ComponentServerInfoView item in recentServerViews)
        {
            if (source == item.btn_server_info)
            {
                selectServer = item.serverMessageVo;
                ServerCloseBtnClick();
                RefreshEnterServerInfo();
                break;
            }
        }
    }
    /// <summary>
    /// Works like the recent-list handler but searches the full-list views, which hold only the
    /// currently shown group.
    /// </summary>
    private void ClickAllServerInfoBtn(CButton source)
    {
        foreach (ComponentServerInfoView item in allServerViews)
        {
            if (source == item.btn_server_info)
            {
                selectServer = item.serverMessageVo;
                ServerCloseBtnClick();
                RefreshEnterServerInfo();
                break;
            }
        }
    }

    /// <summary>
    /// Outside persistent mode the label reports local data and which prefab source the windows
    /// use. In persistent mode it shows the game version built from the code version, with table
    /// and art versions added in the editor. The version prefix depends on whether the current
    /// language is TranslateType.
    /// </summary>
    private void ShowVersion(){
        string strVer = string.Empty;
		if( !Game.Ins.isPersistent ){
            strVer = "数据版本:本地\n资源版本:本地\n";
			if( !Game.Ins.is_mediator_bundle ){
                strVer += "窗口类使用了mediator_editor下的prefab";
			} else {
				strVer += "窗口类使用了mediator下的bundle";
			}
		} else {
            string verText;
            if (Game.Ins.curLanguageType == Language.LanguageType.TranslateType)
            {
                verText = "游戏版本:";
            } else
            {
                verText = "game ver:";
            }
            strVer = verText + "1.7." + StartData.Ins.codeVersion;

            if (Game.Ins.isEditor){
				strVer += "\n表格版本:" + StartData.Ins.GetCsvVersion();
				strVer += "\n美术版本:" + StartData.Ins.GetArtVersion();
			}
		}
		this.lbl_ver.Text = strVer;
    }

    /// <summary>
    /// Switches from account entry to the enter view and chooses a default server. That is the
    /// first recent entry when one exists, matched by serverIndex; otherwise the first recommended
    /// server, or the first server when none is recommended. If the recent entry matches no server,
    /// selectServer keeps its previous value, which is null after FirstOpen. Announcements start
    /// after the enter view is refreshed.
    /// </summary>
    public void LoginSuccess()
    {

        go_login.SetActive(false);
        go_enter.SetActive(true);

        this.allRoles = LoginData.Ins.GetAllRoles();
        string r = LoginData.Ins.GetRecentFirst();
        if (!string.IsNullOrEmpty(r))
        {
            for (int i = 0; i < allServers.Count; i++)
            {
                if (allServers[i].serverIndex == GameUtil.IntParse(r))
                {
                    selectServer = allServers[i];
                    break;
                }
            }
        } else
        {
            if (allServers.Count > 0)
            {
                selectServer = allServers[0];
            }
    		for (int i = 0; i < allServers.Count; i++) {
    			if (allServers[i].Recommend) {
    				selectServer = allServers[i];
    				break;	
    			}			
    		}	
        }

		RefreshEnterServerInfo();
        LoginData.Ins.ShowNotices();
    }

    /// <summary>
    /// Rebuilds recentServers in the order of the ';'-separated index string, skipping empty
    /// entries and indices with no matching server. With "5;;3;9" and only servers 3 and 5 present,
    /// the list becomes 5, 3.
    /// </summary>
    private void RefreshRecentServers()
    {
        recentServers.Clear();
        string recentServerIndexArr = LoginData.Ins.GetCurUser().recentServerIndexArr;
        if (!string.IsNullOrEmpty(recentServerIndexArr))
        {
            string[] recentArr = recentServerIndexArr.Split(';');
            foreach (string r in recentArr)
            {
                if (!string.IsNullOrEmpty(r))
                {
                    foreach (ServerMessageVo vo in allServers)
                    {
                        if (vo.serverIndex == GameUtil.IntParse(r))
                        {
                            recentServers.Add(vo);
                            break;
                        }
                   }
                }
            }
        }
    }

    /// <summary>
    /// 刷新进入界面区服信息
    /// </summary>
    private void RefreshEnterServerInfo()
    {
        // Without a selection the load sprite, load text and name are hidden, and the server
        // number label keeps its last text.
        if (this.selectServer != null)
        {
            this.sp_enter_server_load.SetActive(true);
            this.lbl_enter_server_load.SetActive(true);
            this.lbl_enter_server_name.SetActive(true);        
            this.lbl_server_num.Text = Language.GetTextByLanguageId(782, this.selectServer.serverId);
            this.lbl_enter_server_name.Text = this.selectServer.serverName;

            // serverFlag picks the load text, colour and sprite for values 0 to 3; any other value
            // leaves them as set for the previous selection.
            switch(this.selectServer.serverFlag)
            {
                //关
                case 0:
                    this.lbl_enter_server_load.Text = "关";
                    this.lbl_enter_server_load.SetColor(Const.redTextColor);
                    this.sp_enter_server_load.SetSpriteName("ui_dl_0001_03");
                    
                    break;
                //新
                case 1:
                    this.lbl_enter_server_load.Text = "新";
                    this.lbl_enter_server_load.SetColor(Const.greenTextColor);
                    this.sp_enter_server_load.SetSpriteName("ui_dl_0001_01");
                    break;
                //爆
                case 2:
                    this.lbl_enter_server_load.Text = "爆";
                    this.lbl_enter_server_load.SetColor(Const.yellowTextColor);
                    this.sp_enter_server_load.SetSpriteName("ui_dl_0001_02");
                    break;
                //维
                case 3:
                    this.lbl_enter_server_load.Text = "维";
                    this.lbl_enter_server_load.SetColor(Const.whiteTextColor);
                    this.sp_enter_server_load.SetSpriteName("ui_dl_0001_03");
                    break;
            }
            
        } else
        {
            this.sp_enter_server_load.SetActive(false);
            this.lbl_enter_server_load.SetActive(false);
            this.lbl_enter_server_name.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the recent list first, then the group tabs, then checks the first tab.
    /// </summary>
    public void ShowServers()
    {
        this.go_enter.SetActive(false);
        this.go_server.SetActive(true);

        this.recentServerViews.Clear();
        this.spl_recent_server_info.ClearItem();
        RefreshRecentServers();
        for (int i = 0; i < this.recentServers.Count; i++)
        {
            ComponentServerInfoView view = this.spl_recent_server_info.AddItem<ComponentServerInfoView>();
            view.serverMessageVo = recentServers[i];
            view.UpdateData();
            // Recent entries get the same has-role marker, and their clicks go to
            // ClickRecentServerInfoBtn, which searches recentServerViews.
            foreach (RoleMessageVo role in allRoles)
            {
                if (view.serverMessageVo.serverIndex == role.serverIndex) {
                    view.sp_server_info_has_role.SetActive(true);
                    break;
                }
            }
            view.btn_server_info.SetClickDelegate(ClickRecentServerInfoBtn);
            this.recentServerViews.Add(view);
        }
        this.spl_recent_server_info.Reposition(true);


        // Group views are rebuilt each time the picker opens.
        this.serverGroupViews.Clear();
        this.spl_all_server_group.ClearItem();

        // Tabs are created from the top down. The first covers the highest server numbers, sized
        // by the remainder r (or 10 when r is 0), and each later tab covers the 10 below it. With
        // 23 servers the labels are 21-23, 11-20 and 1-10; with 20 servers they are 11-20 and
        // 1-10.
        int serverCount = this.allServers.Count;
        if (serverCount > 0)
        {
            int startNum = 0;
            int r = serverCount % SERVER_GROUP_COUNT;
            for (int i = serverCount; i > 0; i = i - SERVER_GROUP_COUNT) {
                ComponentServerGroupView view = this.spl_all_server_group.AddItem<ComponentServerGroupView>();
                if (i == serverCount)
                {               
                    if (r == 0)
                    {
                        startNum = serverCount - SERVER_GROUP_COUNT;
                        view.lbl_server_group_name.Text = (serverCount - SERVER_GROUP_COUNT + 1) + "-" + serverCount + "服";
                    } else
                    {
                        startNum = serverCount - r;
                        view.lbl_server_group_name.Text = (startNum + 1) + "-" + serverCount + "服";
                    }               
                } else
                {
                    startNum = startNum - SERVER_GROUP_COUNT;
                    view.lbl_server_group_name.Text = (startNum + 1) + "-" + (startNum + SERVER_GROUP_COUNT) + "服";
                }
                // Every tab joins the shared checkbox group and reports its state changes to
                // ServerGroupChange.
                view.cb_server_group.SetGroup(this.serverGroupCheckboxs);
                view.cb_server_group.SetStateChange(ServerGroupChange);
                view.SetActive(true);
                this.serverGroupViews.Add(view);
            }
        }
        this.spl_all_server_group.Reposition(true);
        if (this.serverGroupViews.Count > 0)
        {
            // Checks the first tab, the one whose slice starts at list index 0.
            this.serverGroupViews[0].cb_server_group.IsChecked = true;
        }
    }

    /// <summary>
    /// 连接游戏服务器
    /// </summary>
    private void ConnectGameServer()
    {
        // Entering needs a selection, which LoginSuccess or a picker click sets.
        if (this.selectServer == null)
        {
            MediatorManager.Ins.OpenTipsMediator("请先选择服务器！");
            return;
        }
        // The success callback is assigned before connecting so it is in place when the connection
        // completes.
        SocketManager.Ins.socketGame.onSuccess = ConnectGameSuccess;
        SocketManager.Ins.ConnectGame(this.selectServer.address);
    }

    /// <summary>
    /// 链接游戏服务器成功，发送请求进入游戏
    /// </summary>
    private void ConnectGameSuccess()
    {
		// Battle data is reset and the chosen server is recorded before entering. The user's first
		// role whose serverIndex equals the selected server's is sent into the game. When no role
		// matches, the user is new on that server and role creation opens instead.
		BattleMgr.Ins.InitData ();
		RoleData.Ins.SetCurServer( this.selectServer );
        
        bool isNewPlayer = true;

         foreach (RoleMessageVo role in this.allRoles)
         {
            if (role.serverIndex == this.selectServer.serverIndex)
            {
                isNewPlayer = false;
                RoleData.Ins.SendPlayerEnter(LoginData.Ins.GetCurUser().userid, role.roleid, this.selectServer.serverId, this.selectServer.serverIndex, this.selectServer.serverAreaId);
                break;
            }
         }

         if (isNewPlayer)
         {
             MediatorManager.Ins.GetBaseMediator<RoleCreateMediator>().Open();
         }
    }
    #endregion
}
