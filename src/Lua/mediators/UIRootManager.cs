/*
 * Builds the shared interface root on first access. Both properties call Create, which returns at
 * once when the root already exists. Create makes a scene-persistent root holding UIRoot and
 * UIPanel, a panel_hud child with its own UIPanel, and a child camera passed to CameraMgr.
 */
using UnityEngine;

//界面根节点: 所有窗口挂在UIRoot下, HUD(血条 旗子信息等)挂在panelHud下
public class UIRootManager
{
    public static readonly UIRootManager Ins = new UIRootManager();

    private const string UI_ROOT = "UI Root";
    private const string PANEL_HUD = "panel_hud";

    private UIRoot mUiRoot;
    private GameObject mPanelHud;

    public UIRoot uiRoot
    {
        get
        {
            Create();
            return mUiRoot;
        }
    }

    public GameObject panelHud
    {
        get
        {
            Create();
            return mPanelHud;
        }
    }

    //第一次用到时创建根节点
    private void Create()
    {
        // The root field alone marks that all three nodes were built.
        if (mUiRoot != null)
        {
            return;
        }
        GameObject goRoot = new GameObject(UI_ROOT);
        Object.DontDestroyOnLoad(goRoot);
        mUiRoot = goRoot.AddComponent<UIRoot>();
        goRoot.AddComponent<UIPanel>();

        mPanelHud = new GameObject(PANEL_HUD);
        mPanelHud.AddComponent<UIPanel>();
        UITool.AddChild(mPanelHud, goRoot);

        //界面相机: 战场3D坐标转换成界面坐标(HUD 小地图)用
        GameObject goCamera = new GameObject("Camera");
        UITool.AddChild(goCamera, goRoot);
        CameraMgr.Ins.InitCameraUI(goCamera.AddComponent<Camera>());
    }
}
