/*
 * Root MonoBehaviour that survives scene loads. Awake builds the display node tree, then
 * initializes the channel, the MVC framework and DisplayManager, and Start opens the launch window
 * and the on-screen log. Update drives network, bundles, timers, data, windows, the battlefield
 * during battle, and display each frame, then checks for a day change. It also keeps a server
 * clock extrapolated from the last curTime received, fires a callback when that clock's date
 * changes, and caches leader portrait textures by name after the tables load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏入口 挂在根节点上的MonoBehaviour
/// 初始化框架(MvcManager) 打开启动界面(LaunchMediator) 每帧驱动网络 资源加载 定时器 数据 界面
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Ins;

    //显示节点 DisplayManager按路径查找
    private const string DISPLAY = "Display";
    /// <summary>
    /// Each name becomes an empty child of the Display node.
    /// </summary>
    private static readonly string[] DISPLAY_CHILDREN = new string[] { "CreatePlayer", "UIShow", "NpcPortrait" };
    private const string DISPLAY_CAMERA = "DisplayCamera";

    //武将头像(半身像)目录 与TextureHandle默认目录相同
    private const string LEADER_TEXTURE_DIR = "wjyh/";
    private const string LEADER_TEXTURE_PREFIX = "wujiang_";

    #region 运行参数
    //模拟模式(离线战斗)
    public bool isSim;
    //当前语言
    public ELanguageType curLanguageType = ELanguageType.Chinese;
    //分支版本
    public EBranch eBranch = EBranch.cn;
    //是否使用持久化目录(表格按版本下载到本地)
    public bool isPersistent = true;
    //窗口类使用mediator下的bundle 否则用mediator_editor下的prefab
    public bool is_mediator_bundle;
    public bool isEditor;
    //不接渠道SDK 本地账号登录
    public bool isNoSdk = true;
    public bool isIosHadInit;
    //调试开关
    public bool wallAttack = true;
    public bool monsterAttack = true;

    public EChannel eChannel { get; set; }
    //渠道子ID
    public int sub { get; set; }
    //启动界面选择的服务器 编辑模式可以输入登录地址
    public EServerID eServerID { get; set; }
    #endregion

    //跨天回调
    public System.Action CheckAcrossDayDelegate;
    /// <summary>
    /// The server-clock date last seen, set in Awake and compared by CheckAcrossDay every frame.
    /// </summary>
    private DateTime lastDay;

    /// <summary>
    /// Maps a headsculpture name to its texture. A null value means a load was requested but has
    /// not finished.
    /// </summary>
    private Dictionary<string, Texture> dicLeaderTexture = new Dictionary<string, Texture>();

    //最近一次收到的服务器时间 和收到时的本地时间
    private DateTime lastServerTime = DateTime.Now;
    /// <summary>
    /// Real time since startup at the moment lastServerTime was set. Until the setter first runs it
    /// is 0, and lastServerTime is the local clock taken when the object was created.
    /// </summary>
    private float lastServerRealTime;

    /// <summary>
    /// 服务器时间 消息带来的curTime加上之后经过的时间
    /// </summary>
    public DateTime serverTime
    {
        get
        {
            // If curTime 12:00:00 was set at realtime 100 s, reading at realtime 130 s gives
            // 12:00:30.
            return lastServerTime.AddSeconds(Time.realtimeSinceStartup - lastServerRealTime);
        }
        set
        {
            lastServerTime = value;
            lastServerRealTime = Time.realtimeSinceStartup;
        }
    }

    void Awake()
    {
        Ins = this;
        //编辑模式: 启动界面显示登录地址输入框 玩家输入地址后点击开始才连接(没有写死的服务器地址)
        eServerID = EServerID.EDITOR;
        // DontDestroyOnLoad runs before InitDisplay, and the Display tree is parented under this
        // object, so it persists too.
        DontDestroyOnLoad(gameObject);
        // The nodes must exist before DisplayManager.Init runs, since it finds them by path.
        InitDisplay();

        ChannelMgr.Ins.GetChannelId();
        MvcManager.Ins.Init();
        MvcManager.Ins.InitMediator();
        Singleton<DisplayManager>.Ins.Init();
        // Taken after the managers are set up, so the first CheckAcrossDay compares against the
        // clock value at startup.
        lastDay = serverTime.Date;
    }

    void Start()
    {
        MediatorManager.Ins.GetBaseMediator<LaunchMediator>().Open();
        //屏幕日志 F1显示它的调试按钮
        MediatorManager.Ins.GetBaseMediator<FgMediator>().Open();
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        NetManager.Ins.Update();
        BundleManager.Ins.Update();
        TimerMgr.Ins.Update(deltaTime);
        DataManager.Ins.Update(deltaTime);
        MediatorManager.Ins.Update(deltaTime);
        // The battlefield is ticked only while the mediator manager reports a battle.
        if (MediatorManager.Ins.isBattle)
        {
            Battlefield.Ins.Update(deltaTime);
        }
        Singleton<DisplayManager>.Ins.Update(deltaTime);
        // Runs every frame, so a change of server date (including one caused by a resynced
        // curTime) fires the callback on the next frame.
        CheckAcrossDay();
        if (Input.GetKeyDown(KeyCode.F1))
        {
            //重新登录销毁了界面时再打开
            MediatorManager.Ins.GetBaseMediator<FgMediator>().Open();
            MediatorManager.Ins.GetBaseMediator<FgMediator>().ShowF1();
        }
    }

    private void InitDisplay()
    {
        // Builds Display with its named children and a child GameObject carrying a new Camera, all
        // under this root.
        Transform display = new GameObject(DISPLAY).transform;
        display.parent = transform;
        foreach (string name in DISPLAY_CHILDREN)
        {
            new GameObject(name).transform.parent = display;
        }
        GameObject goCamera = new GameObject(DISPLAY_CAMERA);
        goCamera.AddComponent<Camera>();
        goCamera.transform.parent = display;
    }

    private void CheckAcrossDay()
    {
        // Compares dates only, so a clock jump within the same day does nothing, while any date
        // change, forward or back, fires the callback.
        DateTime today = serverTime.Date;
        if (today != lastDay)
        {
            lastDay = today;
            if (CheckAcrossDayDelegate != null)
            {
                CheckAcrossDayDelegate();
            }
        }
    }

    /// <summary>
    /// 打开启动界面(选服 连接登录服)
    /// </summary>
    public void OpenStart()
    {
        MediatorManager.Ins.GetBaseMediator<StartMediator>().Open();
    }

    public void SetSim(bool isSim)
    {
        this.isSim = isSim;
    }

    public int GetChannelInt()
    {
        return (int)eChannel;
    }

    /// <summary>
    /// 重新登录 清空数据
    /// </summary>
    public void Reset()
    {
        // Drops the day-change subscribers and the texture cache, so PreLoadLeaderTexture will
        // request every portrait again.
        CheckAcrossDayDelegate = null;
        dicLeaderTexture.Clear();
        DataManager.Ins.Reset();
    }

    /// <summary>
    /// 表格加载完 预加载武将半身像
    /// </summary>
    public void PreLoadLeaderTexture()
    {
        foreach (LeaderConfigVo vo in ConfigManager.Ins.GetList<LeaderConfigVo>())
        {
            // Skips empty names and names already cached or pending, so each portrait is requested
            // once even if several configs share it.
            if (!string.IsNullOrEmpty(vo.headsculpture) && !dicLeaderTexture.ContainsKey(vo.headsculpture))
            {
                // The null placeholder marks a pending load and blocks duplicate requests before
                // the callback arrives.
                dicLeaderTexture[vo.headsculpture] = null;
                BundleManager.Ins.LoadTexture(PathUtil.GetTextureRelativePath(LEADER_TEXTURE_DIR + LEADER_TEXTURE_PREFIX + vo.headsculpture), LoadDelegateLeaderTexture);
            }
        }
    }

    private void LoadDelegateLeaderTexture(string interim, UnityEngine.Object asset)
    {
        Texture tex = asset as Texture;
        if (tex != null)
        {
            // Expects the file name of the path passed back to be the prefixed name. For
            // headsculpture abc the request is wujiang_abc under wjyh/, and the key kept is abc,
            // which replaces the placeholder. A failed load leaves the placeholder null.
            string name = System.IO.Path.GetFileName(interim);
            dicLeaderTexture[name.Substring(LEADER_TEXTURE_PREFIX.Length)] = tex;
        }
    }

    public Texture GetLeaderTextureByName(string name)
    {
        Texture tex = null;
        if (name != null)
        {
            // Returns null for a null name, an unknown name, or a portrait still loading.
            dicLeaderTexture.TryGetValue(name, out tex);
        }
        return tex;
    }

    /// <summary>
    /// 安卓 版本过低 下载新的安装包
    /// </summary>
    public void StartDownloadDll_android()
    {
        // Opens the apk address from the app info message in the system browser or handler.
        Application.OpenURL(StartData.Ins.appInfoMessageVo.apkUrl);
    }
}
