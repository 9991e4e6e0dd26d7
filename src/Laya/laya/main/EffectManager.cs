/*
 * Singleton that loads effect prefabs from asset bundles, keeps each one as an inactive template
 * under a persistent Cache object and hands out clones. Init must run before any load, since
 * templates are parented to the Cache transform it creates and world effects go under tfInstance.
 * The Play and Add methods clone a template, parent it, show it and optionally schedule its
 * destruction; UI effects are also moved to layer 9, given depths above a widget and bound to that
 * widget through UIRenderQueue.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : Singleton<EffectManager>
{
    class EffectCache
    {
        public GameObject goPrefab;
    }

    /// <summary>
    /// Root of the persistent Effect object; world effects are parented here.
    /// </summary>
    public Transform tfInstance;
    private Transform tfCache;

    //缓存了预设
    private Dictionary<string, EffectCache> dicName_Cache = new Dictionary<string, EffectCache>();

    internal void Init()
    {
        //创建保存效果的物体
        GameObject goEffect = new GameObject("Effect");
        // DontDestroyOnLoad keeps the root, its Cache child and every cached template across scene
        // loads.
        GameObject.DontDestroyOnLoad(goEffect);
        Transform tfParent = goEffect.transform;
        GameObject go = new GameObject("Cache");
        go.transform.parent = tfParent;
        tfCache = go.transform;
        tfInstance = tfParent;
    }

    /// <summary>
    /// Warms the cache for one leader: for each skill it loads the missile's fly and blast effects
    /// and every action's effect in preload mode, so nothing is instantiated.
    /// </summary>
    private void PreLoadPlayer(int id)
    {
        LeaderConfigVo configVo = ConfigManager.Ins.Get<LeaderConfigVo>(id);
        foreach (int skillId in configVo.listSkill)
        {
            SkillConfigVo skillConfigVo = ConfigManager.Ins.Get<SkillConfigVo>(skillId);
            MissileConfigVo missileConfigVo = ConfigManager.Ins.Get<MissileConfigVo>(skillConfigVo.missileId);
            LoadResourcesEffect(missileConfigVo.effectFly, true);
            LoadResourcesEffect(missileConfigVo.effectBlast, true);
            foreach (int actionId in skillConfigVo.listAction)
            {
                ActionConfigVo actionConfigVo = ConfigManager.Ins.Get<ActionConfigVo>(actionId);
                LoadResourcesEffect(actionConfigVo.effectPath, true);
            }
        }
    }

    /// <summary>
    /// Destroys the cached templates, so the next load of any name goes back to the bundle; clones
    /// already handed out are separate objects.
    /// </summary>
    public void ClearEffectCache()
    {
        foreach (EffectCache cache in dicName_Cache.Values)
        {
            if (cache.goPrefab != null)
            {
                GameObject.Destroy(cache.goPrefab);
            }
        }
        dicName_Cache.Clear();
    }

    /**
    *加载特效并实例化
    */
    public GameObject LoadResourcesEffect(string prefabName, bool isPre = false)
    {
        // Null or empty names return null without logging.
        if (string.IsNullOrEmpty(prefabName))
        {
            return null;
        }

        EffectCache cache = null;
        if (dicName_Cache.ContainsKey(prefabName))
        {
            cache = dicName_Cache[prefabName];
        }

        // Cache miss: load from the bundle. A failed load is logged and not cached, so it is tried
        // again on the next call.
        if (cache == null)
        {
            string strEffectRelativeFile = PathUtil.GetEffectRelativePath(prefabName);
            GameObject goPrefab = BundleManager.Ins.LoadFromFileGameObject(strEffectRelativeFile);
            if(goPrefab == null)
            {
                LogUtil.LogError_sys("none: effect/" + prefabName);
                return null; 
            }
            cache = new EffectCache();
            cache.goPrefab = goPrefab;
            // The template is deactivated and kept under Cache; clones made from it by Instantiate
            // start inactive too.
            goPrefab.SetActive(false);
            goPrefab.transform.parent = tfCache;
            dicName_Cache[prefabName] = cache;
        }

        // Preload calls stop here and return null.
        if (!isPre)
        {
            GameObject go = GameObject.Instantiate(cache.goPrefab) as GameObject;
            return go;
        }
        return null;
    }

    //坐标必须转换到场景空间
    public void PlayWorldEffectPos(string path, Vector3 pos, float life, Vector3 vecLook)
    {
        // Only the empty string is filtered here; null reaches LoadResourcesEffect, which returns
        // null for it.
        if (path == string.Empty)
        {
            return;
        }

        GameObject go = LoadResourcesEffect(path);
        if (go != null)
        {
            ProcessorEffectGo(go, tfInstance, life, vecLook);
            go.transform.position = pos;
        }
    }

    //创建在指定绑定节点上的视图
    public void PlayBindEffect(string path, Transform tf, float life = 0f, Vector3 vecLook = default(Vector3))
    {
        if (path == string.Empty)
        {
            return;
        }

        GameObject go = LoadResourcesEffect(path);
        if (go != null)
        {
            ProcessorEffectGo(go, tf, life, vecLook);
        }
    }

    private void ProcessorEffectGo(GameObject go, Transform tf, float life, Vector3 vecLook)
    {
        Transform transform = go.transform;
        UITool.AddChild(transform, tf);
        transform.LookAt(vecLook);

        UITool.ShowEffect(go);

        // A life of 0 or less schedules no destruction, so the clone lives until something else
        // destroys it.
        if (life > 0)
        {
            GameObject.Destroy(go, life);
        }
    }

    private void ProcessorEffectGoUi(GameObject go, Transform tf, float life)
    {
        Transform transform = go.transform;
        UITool.AddChild(transform, tf);

        UITool.ShowEffect(go);

        if (life > 0)
        {
            GameObject.Destroy(go, life);
        }
    }

    /// <summary>
    /// A positive life also marks the render queue binding as one-shot; otherwise isOnce is false
    /// and no destruction is scheduled.
    /// </summary>
    public GameObject PlayUiEffect(string path, Transform tfParent, UIWidget uiWidget, float life = 0, bool isUp = true)
    {
        if (life > 0)
        {
            return AddUiEffect(path, tfParent, uiWidget, isUp, life, true);
        }
        return AddUiEffect(path, tfParent, uiWidget, isUp, life, false);
    }

    public GameObject AddUiEffect(string path, Transform tfParent, UIWidget uiWidget, bool isUp = false, float life = 0f, bool isOnce = false)
    {
        // A missing path, parent or widget returns null without loading anything.
        if (path == string.Empty || tfParent == null || uiWidget == null)
        {
            return null;
        }

        GameObject go = LoadResourcesEffect(path);

        if (go != null)
        {

            // Passing true includes inactive children, which matters because the clone starts
            // inactive.
            Transform[] childList = go.GetComponentsInChildren<Transform>(true);
            foreach (Transform childTransform in childList)
            {
                childTransform.gameObject.layer = 9;
            }

            UITexture[] uiList = go.GetComponentsInChildren<UITexture>(true);
            foreach (UITexture ui in uiList)
            {
                // Offsets each texture's depth by the widget's, e.g. texture depth 2 over widget
                // depth 10 becomes 12.
                ui.depth += uiWidget.depth;
            }

            UIRenderQueue renderQueue = go.AddComponent<UIRenderQueue>();
            renderQueue.uiWidget = uiWidget;
            renderQueue.isUp = isUp;
            renderQueue.isOnce = isOnce;

            ProcessorEffectGoUi(go, tfParent, life);
        }

        return go;
    }
}
