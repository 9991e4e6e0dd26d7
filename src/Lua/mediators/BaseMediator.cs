using System.Collections.Generic;
using UnityEngine;

//界面基类: 每个界面一个子类, 由MvcManager注册时创建一次(new T())
//第一次Open()时同步加载: LoadWin() -> LoadWinPrefab(path) -> 界面和遮罩 -> Init() -> 字体(按语言), 标记打开后 -> FirstOpen()
//之后每次Open(): 显示 -> MediatorManager.OpenWin -> UpdateWin(); Close(): 隐藏 -> MediatorManager.CloseWin
public class BaseMediator
{
    //关闭界面的次数, 到达FREE_COUNT时释放不用的资源(BundleManager.Free清零)
    public static int count = 0;
    private const int FREE_COUNT = 10;

    //层次在这之上(云 引导 进度 转场 连接 提示 遮罩 系统弹窗...)的是系统层界面: 固定层次, 不参与界面层叠
    private const int FIX_DEPTH_MIN = (int)eMediatorDepth.CloudMediator;

    //打开中的界面, 按打开的顺序
    private static readonly List<BaseMediator> listOpen = new List<BaseMediator>();

    public CPanel panel;
    //界面后面的遮罩(默认显示), SetMaskActive开关
    public ComponentMaskView maskView;

    private bool mIsInit;
    private bool mIsOpen;
    //加载后还没有执行FirstOpen
    private bool mIsFirstOpen;
    private int mDepthOffset;
    //SetFix设置的层次(eMediatorDepth)
    private int fixDepth = -1;
    //UnloadBigRes清掉的贴图, 下次打开时还原
    private readonly Dictionary<UITexture, Texture> mBigRes = new Dictionary<UITexture, Texture>();

    public BaseMediator()
    {
    }

    //depth: 界面的层次(eMediatorDepth), 同SetFix
    public BaseMediator(int depth)
    {
        fixDepth = depth;
    }

    //打开中的界面, 按打开的顺序
    public static IList<BaseMediator> OpenList
    {
        get { return listOpen.AsReadOnly(); }
    }

    //界面已加载
    public bool isInit
    {
        get { return mIsInit; }
    }

    public bool IsOpen
    {
        get { return mIsOpen; }
    }

    public bool isNoOpen
    {
        get { return !mIsOpen; }
    }

    public bool IsFixed
    {
        // fixDepth stays -1 until SetFix or the depth constructor sets it, so such windows are
        // never fixed.
        get { return fixDepth >= FIX_DEPTH_MIN; }
    }

    //MediatorManager给的层叠偏移
    public int depthOffset
    {
        get { return mDepthOffset; }
    }

    public int GetDepthOffset()
    {
        return mDepthOffset;
    }

    //层叠偏移增加delta(可为负), 界面所有UIPanel的depth跟着变
    public void SetDepthOffset(int delta)
    {
        // Before the window is loaded only the number changes. SetFix at load then folds it in
        // through depth + mDepthOffset.
        mDepthOffset += delta;
        if (panel != null)
        {
            UITool.SetAllPanelDepthOffset(delta, panel.go);
        }
    }

    //界面根节点的本地坐标
    public Vector3 Position
    {
        get { return panel != null ? panel.go.transform.localPosition : Vector3.zero; }
        set
        {
            if (panel != null)
            {
                panel.go.transform.localPosition = value;
            }
        }
    }

    public virtual void LoadWin()
    {
    }

    public virtual void Open()
    {
        // LoadWin must end in LoadWinDone, which sets mIsInit. If LoadWin loads nothing, the error
        // is logged and Open returns without opening.
        if (!mIsInit)
        {
            LoadWin();
            if (!mIsInit)
            {
                LogUtil.LogError_sys(GetType().Name + " LoadWin 没有加载界面", false);
                return;
            }
        }

        // Opening a window that is already open skips listOpen and OpenWin, but UpdateWin still
        // runs.
        if (!mIsOpen)
        {
            mIsOpen = true;
            panel.go.SetActive(true);
            RestoreBigRes();
            listOpen.Add(this);
            MediatorManager.Ins.OpenWin(this);
        }
        // Runs after OpenWin, so FirstOpen sees the window open. The flag is set again on every
        // load, so after DestoryWin it runs once more.
        if (mIsFirstOpen)
        {
            mIsFirstOpen = false;
            FirstOpen();
        }
        UpdateWin();
    }

    public virtual void Close(CButton source = null)
    {
        if (!mIsOpen)
        {
            return;
        }
        mIsOpen = false;
        listOpen.Remove(this);
        MediatorManager.Ins.CloseWin(this);
        panel.go.SetActive(false);
        UnloadBigRes();

        // count is static and shared by all windows, so any ten closes together trigger Free.
        if (++count >= FREE_COUNT)
        {
            BundleManager.Ins.Free();
        }
        //关闭界面后显示稍后显示的功能开启预告
        SystemOpenMgr.Ins.ShowLaterPreview(this);
    }

    //销毁界面(断线重连): 打开中的先关闭, 下次Open重新加载
    public virtual void DestoryWin()
    {
        if (!mIsInit)
        {
            return;
        }
        // Closed before being disposed so listOpen and MediatorManager never keep a destroyed
        // window. The textures Close stores are then dropped so they are not restored onto
        // destroyed widgets.
        if (mIsOpen)
        {
            Close();
        }
        mBigRes.Clear();
        if (maskView != null)
        {
            maskView.panel.Dispose();
            maskView = null;
        }
        panel.Dispose();
        Object.Destroy(panel.go);
        panel = null;
        // Reset so the next load is placed by fixDepth alone.
        mDepthOffset = 0;
        mIsInit = false;
    }

    //每帧调用(界面打开时)
    public virtual void Update(float deltaTime)
    {
    }

    //每次打开时刷新
    public virtual void UpdateWin()
    {
    }

    public virtual void InitFontSettingKorea()
    {
    }

    public virtual void InitFontSettingEnglish()
    {
    }

    //界面加载完成后调用一次
    protected virtual void Init()
    {
    }

    protected virtual void GetCom()
    {
    }

    //每次加载后第一次打开
    protected virtual void FirstOpen()
    {
    }

    //关闭时释放大图
    protected virtual void UnloadBigRes()
    {
        // Includes inactive children. A texture that is already null is not recorded and stays
        // null on reopen.
        foreach (UITexture texture in panel.go.GetComponentsInChildren<UITexture>(true))
        {
            if (texture.mainTexture != null)
            {
                mBigRes[texture] = texture.mainTexture;
            }
            texture.mainTexture = null;
        }
    }

    private void RestoreBigRes()
    {
        foreach (KeyValuePair<UITexture, Texture> kv in mBigRes)
        {
            // The null check also skips widgets destroyed while the window was closed. A texture
            // assigned while closed is kept, not overwritten.
            if (kv.Key != null && kv.Key.mainTexture == null)
            {
                kv.Key.mainTexture = kv.Value;
            }
        }
        mBigRes.Clear();
    }

    //引导用: 按名字取界面上的控件, 界面未加载时为null
    public CGameObject GetCom(string name)
    {
        if (panel == null)
        {
            return null;
        }
        return panel.GetCom(name);
    }

    //设置界面的层次(eMediatorDepth)
    protected void SetFix(int depth)
    {
        fixDepth = depth;
        UIPanel root = panel.go.GetComponent<UIPanel>();
        // Shifts every panel so the root lands at depth + mDepthOffset. Example: root 0, depth 58,
        // offset 2 gives a shift of 60. LoadWinDone makes sure the root has a UIPanel.
        UITool.SetAllPanelDepthOffset(depth + mDepthOffset - root.depth, panel.go);
    }

    protected void SetMaskActive(bool active)
    {
        if (maskView != null)
        {
            maskView.SetActive(active);
        }
    }

    //加载界面预制体(界面带遮罩)
    protected void LoadWinPrefab(string path)
    {
        GameObject go = LoadManager.Ins.Instance(LoadManager.Ins.LoadGoMediator(path));
        LoadWinCompleteMask(go);
    }

    //界面加载完成(不带遮罩)
    protected void LoadWinComplete(GameObject go)
    {
        LoadWinDone(go, false);
    }

    //界面加载完成(带遮罩)
    protected void LoadWinCompleteMask(GameObject go)
    {
        LoadWinDone(go, true);
    }

    private void LoadWinDone(GameObject go, bool hasMask)
    {
        if (go == null)
        {
            LogUtil.LogError_sys(GetType().Name + " 界面预制体加载失败", false);
            return;
        }

        UITool.AddChild(go, UIRootManager.Ins.uiRoot.gameObject);
        go.SetActive(true);
        if (go.GetComponent<UIPanel>() == null)
        {
            go.AddComponent<UIPanel>();
        }
        panel = new CPanel(go);
        if (hasMask)
        {
            maskView = ComponentManager.Ins.CreateMaskView(go);
        }
        // Set before SetFix and Init because they need a loaded panel.
        mIsInit = true;
        if (fixDepth >= 0)
        {
            SetFix(fixDepth);
        }

        Init();
        if (Game.Ins != null)
        {
            if (Game.Ins.curLanguageType == ELanguageType.Korea)
            {
                InitFontSettingKorea();
            }
            else if (Game.Ins.curLanguageType == ELanguageType.English)
            {
                InitFontSettingEnglish();
            }
        }
        mIsFirstOpen = true;

        //打开前不显示
        if (!mIsOpen)
        {
            // On the first Open mIsOpen is still false here, so the window is hidden and Open
            // shows it again right after.
            go.SetActive(false);
        }
    }
}

//每帧驱动打开中的界面: Game.Update 调用 MediatorManager.Ins.Update(deltaTime)
public static class MediatorManagerExtension
{
    public static void Update(this MediatorManager mediatorManager, float deltaTime)
    {
        //Update里可能打开或关闭界面
        BaseMediator[] arr = new BaseMediator[BaseMediator.OpenList.Count];
        BaseMediator.OpenList.CopyTo(arr, 0);
        foreach (BaseMediator bm in arr)
        {
            if (bm.IsOpen)
            {
                bm.Update(deltaTime);
            }
        }
    }
}
