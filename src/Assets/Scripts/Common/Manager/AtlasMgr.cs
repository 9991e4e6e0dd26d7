/*
 * Loads UI atlases by name on first request and caches them, reading from asset bundles or from
 * Resources depending on which Init method ran last; it also loads the default font once. Both
 * Init methods empty the cache, since cached atlases may come from the other source, and then
 * start table loading through ResInitMgr.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图集和默认字体
/// 窗口使用bundle时(Game.is_mediator_bundle)图集从bundle读取 否则从Resources读取 都在第一次使用时加载
/// 图集准备好后开始加载表格(ResInitMgr)
/// </summary>
public class AtlasMgr : Singleton<AtlasMgr>
{
    private const string ATLAS = "atlas/";
    private const string FONT_DEFAULT = "font/default";

    private Dictionary<string, UIAtlas> dicAtlas = new Dictionary<string, UIAtlas>();
    private bool isBundle;
    private Object defaultFont;

    /// <summary>
    /// 默认字体 启动时加载
    /// </summary>
    public void LoadDefaultFont()
    {
        if (defaultFont == null)
        {
            defaultFont = Resources.Load<Object>(FONT_DEFAULT);
        }
    }

    /// <summary>
    /// 图集从bundle读取 然后加载表格
    /// </summary>
    public void InitAll()
    {
        isBundle = true;
        dicAtlas.Clear();
        ResInitMgr.Ins.Init();
    }

    /// <summary>
    /// 图集从Resources读取 然后加载表格
    /// </summary>
    public void InitDynamic()
    {
        isBundle = false;
        dicAtlas.Clear();
        ResInitMgr.Ins.Init();
    }

    public UIAtlas GetAtlas(string name)
    {
        return GetAtlasByName(name);
    }

    /// <summary>
    /// 按图集名取图集 没有时返回null
    /// </summary>
    public UIAtlas GetAtlasByName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        UIAtlas atlas;
        // Unity's overloaded null test also treats a destroyed atlas as missing, so a stale cache
        // entry is loaded again.
        if (dicAtlas.TryGetValue(name, out atlas) && atlas != null)
        {
            return atlas;
        }
        GameObject go;
        if (isBundle)
        {
            go = BundleManager.Ins.LoadFromFileGameObject(ATLAS + name);
        }
        else
        {
            go = Resources.Load<GameObject>(ATLAS + name);
        }
        atlas = go != null ? go.GetComponent<UIAtlas>() : null;
        // A missing prefab, or a prefab without a UIAtlas, logs and returns null without caching,
        // so the next call tries to load again.
        if (atlas == null)
        {
            LogUtil.LogError_sys("atlas not found: " + name, false);
            return null;
        }
        dicAtlas[name] = atlas;
        return atlas;
    }
}
