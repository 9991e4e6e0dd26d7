/*
 * Keeps pooled 3D models of creatures for UI preview panels and renders the one on show through a
 * dedicated camera into a render texture sized per panel type. Init must run first, since it finds
 * the parent transforms and the camera that Add, Show and CreateFlag use. Add creates and hides a
 * model under a key made of the config id and the panel type. Show activates one model and
 * rebuilds the render texture. CreateFlag puts a single flag under the CreatePlayer parent
 * instead. Presses on a button hooked up through AddTouchEvent, together with the per-frame
 * Update, let a horizontal drag spin whichever object is held in showMode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DisplayManager : Singleton<DisplayManager>
{
    public RenderTexture renderTexture;
    /// <summary>
    /// Key is the config id text followed by the panel type name, for example id 1001 with UIShow
    /// gives "1001UIShow".
    /// </summary>
    Dictionary<string, GameObject> dicNameMode = new Dictionary<string, GameObject>();
    /// <summary>
    /// Written on every render texture rebuild and not read anywhere here.
    /// </summary>
    private EDisplayPanelType curDisplayType;
    private Camera displayCamera;
    private GameObject showMode;
    private Transform tfCreatePlayer;
    private Transform tfUIShow;
    private Transform tfNpcPortrait;
    private Vector3 startEulerAngles = Vector3.zero;
    /// <summary>
    /// Vector3.zero doubles as the "not pressed" marker that Update checks.
    /// </summary>
    private Vector3 touchStartPos = Vector3.zero;

    private Vector2 createPlayerSize = new Vector2(800, 800);
    private Vector2 npcPortraitSize = new Vector2(400, 400);

    //摄像机旋转系数
    private const float rotateSpeed = 1f;

    #region 事件

    //渲染尺寸改变
    public Action renderTextureChangeDelegate;

    #endregion
    #region init
    public void Init()
    {
        tfCreatePlayer = Game.Ins.transform.Find("Display/CreatePlayer");
        tfUIShow = Game.Ins.transform.Find("Display/UIShow");
        tfNpcPortrait = Game.Ins.transform.Find("Display/NpcPortrait");
        displayCamera = Game.Ins.transform.Find("Display/DisplayCamera").GetComponent<Camera>();
    }

    /// <summary>
    /// A duplicate key is logged and ignored, so each id and panel pair holds at most one instance.
    /// </summary>
    public void Add(int cfgId, EDisplayPanelType displayType)
    {
        string key = cfgId.ToString() + displayType.ToString();
        if(dicNameMode.ContainsKey(key))
        {
            LogUtil.Log_sl("AddDisplayMode 重复键值：key = " + key);
            return;
        }

        CreatureConfigVo data = null;
        string path = string.Empty;
        GameObject go = null;

        // The creature type picks both the config table and the path helper; npcs use the npc
        // resource path, while players and monsters share the character path.
        ECreatureType type = ModuleUtil.GetECreatureType(cfgId);
        switch (type)
        {
            case ECreatureType.player:
                data = ConfigManager.Ins.Get<LeaderConfigVo>(cfgId);
                path = PathUtil.GetCharRelativePath(data.res);
                break;
            case ECreatureType.npc:
                data = ConfigManager.Ins.Get<NpcConfigVo>(cfgId);
                path = PathUtil.GetNpcRelativePath(data.res);
                break;
            case ECreatureType.monster:
                data = ConfigManager.Ins.Get<MonsterConfigVo>(cfgId);
                path = PathUtil.GetCharRelativePath(data.res);
                break;
        }

        go = Singleton<MemPoolManager>.Ins.GetInstance(path);
        
        // A failed pool fetch leaves the dictionary unchanged, so a later Show for this key logs a
        // missing key.
        if (go == null)
        {
            return;
        }

        //添加父物体
        switch (displayType)
        {
            case EDisplayPanelType.CreatePlayer:
                go.transform.SetParent(tfCreatePlayer);
                break;
            case EDisplayPanelType.UIShow:
                go.transform.SetParent(tfUIShow);
                break;
            case EDisplayPanelType.DialogPortrait:
                go.transform.SetParent(tfNpcPortrait);
                break;
        }

        //重置坐标，旋转，缩放
        go.name = data.name;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        //设置UI层
        UITool.SetAllLayer(go.transform, 14);

        // Models stay hidden until Show picks one.
        go.SetActive(false);
        dicNameMode.Add(key, go);
    }

    /// <summary>
    /// Only drops the dictionary entry and does not destroy or hide the object. The key matches one
    /// made by Add only when name is the id's decimal text.
    /// </summary>
    public void Remove(string name, EDisplayPanelType displayType)
    {
        string key = name + displayType;

        if(dicNameMode.ContainsKey(key))
        {
            dicNameMode.Remove(key);
            return;
        }

        LogUtil.LogError_sys("RemoveDisplayMode 未找到键值：key = " + key, false);
    }

    public void Clear()
    {
        foreach(GameObject go in dicNameMode.Values)
        {
            UnityEngine.Object.Destroy(go);
        }
        dicNameMode.Clear();
    }

    #endregion

    #region mode

    public void HideAll()
    {
        foreach(GameObject go in dicNameMode.Values)
        {
            go.SetActive(false);
        }
        displayCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// HideAll runs first so that only the requested model and the camera end up active. The
    /// position and rotation reset undoes any earlier drag rotation.
    /// </summary>
    public void Show(int cfgId, EDisplayPanelType displayType)
    {
        string key = cfgId.ToString() + displayType.ToString();
        if(dicNameMode.ContainsKey(key))
        {
            HideAll();

            SetRenderTextureSize(displayType);

            showMode = dicNameMode[key];
            showMode.transform.localPosition = Vector3.zero;
            showMode.transform.localEulerAngles = Vector3.zero;

            showMode.SetActive(true);
            displayCamera.gameObject.SetActive(true);
            return;
		}

        LogUtil.LogError_sys("ShowMode 未找到键值：key = " + key, false);
    }

    #endregion

    public void Show2(EDisplayPanelType displayType)
    {
        SetRenderTextureSize(displayType);
    }

    /// <summary>
    /// Destroy is deferred until the end of the frame, so DetachChildren is what brings childCount
    /// to 0 in time for the check below. More than one child aborts with null.
    /// </summary>
    public GameObject CreateFlag(string flagName, string effectName)
    {
        if (tfCreatePlayer.childCount == 1)
        {
            UnityEngine.Object.Destroy(tfCreatePlayer.GetChild(0).gameObject);
            tfCreatePlayer.DetachChildren();
        }
        else if (tfCreatePlayer.childCount > 1)
        {
            LogUtil.LogError_sys("军旗数量超过1个", false);
            return null;
        }

        if (tfCreatePlayer.childCount == 0)
        {
			GameObject flag = LoadManager.Ins.GetInstanceFlag(flagName);
            if (flag != null)
            {
				UITool.AddChild(flag.transform, tfCreatePlayer);
                showMode = flag;
                showMode.transform.localPosition = Vector3.zero;
                showMode.SetActive(true);
                displayCamera.gameObject.SetActive(true);
                //设置UI层
                UITool.SetAllLayer(showMode.transform, 14);
				return flag;
			}
        }
        return null;
    }


    private void SetRenderTextureSize(EDisplayPanelType displayType)
    {
        curDisplayType = displayType;
        // 500x500 applies to UIShow and any other type not listed, 800x800 to CreatePlayer and
        // 400x400 to DialogPortrait.
        Vector2 size = new Vector2(500, 500);
        switch (displayType)
        {
            case EDisplayPanelType.CreatePlayer:
                size = createPlayerSize;
                break;
            case EDisplayPanelType.DialogPortrait:
                size = npcPortraitSize;
                break;
        }
        if (renderTexture != null)
        {
            // The old texture's GPU memory is released before a new texture with a 24-bit depth
            // buffer is created.
            renderTexture.Release();
        }
        renderTexture = new RenderTexture((int)size.x, (int)size.y, 24, RenderTextureFormat.ARGB32);
        renderTexture.name = displayType.ToString();
        displayCamera.targetTexture = renderTexture;
        // The texture object changes on every call, so listeners have to rebind to the new
        // renderTexture.
        if (renderTextureChangeDelegate != null)
        {
            renderTextureChangeDelegate();
        }
    }

    public void AddTouchEvent(CButton button)
    {
        button.SetPressDownDeleate(TouchDown);
        button.SetPressUpDeleate(TouchUp);
    }

    private void TouchDown(CButton source)
    {
        LogUtil.Log_sl("TouchBtnPressDown");
        // The rotation at press time is stored so that Rotate adds the drag to a fixed base
        // instead of piling up each frame.
        touchStartPos = Input.mousePosition;
        if(showMode != null)
        {
            startEulerAngles = showMode.transform.eulerAngles;
        }
        LogUtil.Log_sl(touchStartPos.ToString());
    }

    private void TouchUp(CButton source)
    {
        LogUtil.Log_sl("TouchBtnPressUp");
        touchStartPos = Vector2.zero;
    }

    public void Update(float deltaTime)
    {
        if (touchStartPos != Vector3.zero)
        {
            // With a press at x=300 and the pointer now at x=250, offset is 50, which rotates the
            // model 50 degrees around Y from its press-time rotation.
            float offset = touchStartPos.x - Input.mousePosition.x;
            Debug.Log("offset = " + offset + " ,deltaTime = " + deltaTime);
            Rotate(offset * rotateSpeed);
        }
    }

    private void Rotate(float angle)
    {
        if (showMode != null)
        {
            Debug.Log("angle = " + angle);
            showMode.transform.eulerAngles = startEulerAngles + new Vector3(0, angle, 0);
        }
    }
}
