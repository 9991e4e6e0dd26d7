/*
 * Loads GameObject prefabs from Resources, or window prefabs from BundleManager under the
 * mediator/ prefix when Game.Ins.is_mediator_bundle is set. When a prefab is missing,
 * LoadResourcesGo and LoadGoMediator return an inactive empty placeholder, cached per path, so
 * neither returns null. Instance clones a prefab, keeps its name and activates the clone, which
 * turns a placeholder into an active empty node. LoadResources<T> has no placeholder and can
 * return null.
 */
using System.Collections.Generic;
using UnityEngine;

//Resources 和界面预制体的加载
//没有美术资源时(预制体不存在), 按路径给一个空的预制体, 实例化出来是一个空节点
public class LoadManager
{
    public static readonly LoadManager Ins = new LoadManager();

    //窗口预制体: 打包时在mediator下的bundle里, 否则在Resources的mediator_editor下
    private const string MEDIATOR_BUNDLE = "mediator/";
    private const string MEDIATOR_EDITOR = "mediator_editor/";

    private Dictionary<string, GameObject> dicBlankPrefab = new Dictionary<string, GameObject>();

    //Resources下的预制体(未实例化)
    public GameObject LoadResourcesGo(string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            prefab = GetBlankPrefab(path);
        }
        return prefab;
    }

    //Resources下的预制体的实例
    public GameObject LoadResourcesGoIns(string path)
    {
        return Instance(LoadResourcesGo(path));
    }

    public T LoadResources<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    //窗口预制体(未实例化)
    public GameObject LoadGoMediator(string path)
    {
        GameObject prefab;
        if (Game.Ins != null && Game.Ins.is_mediator_bundle)
        {
            prefab = BundleManager.Ins.LoadFromFileGameObject(MEDIATOR_BUNDLE + path);
        }
        else
        {
            prefab = Resources.Load<GameObject>(MEDIATOR_EDITOR + path);
        }
        if (prefab == null)
        {
            prefab = GetBlankPrefab(path);
        }
        return prefab;
    }

    //军旗模型的实例(军旗预制体由MemPoolManager.SetAlwas预先加载), 没有时返回null
    public GameObject GetInstanceFlag(string name)
    {
        return Singleton<MemPoolManager>.Ins.GetInstanceAlways(PathUtil.GetFlagRelativePath(name));
    }

    //实例化预制体, 实例与预制体同名
    public GameObject Instance(GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        go.SetActive(true);
        return go;
    }

    //路径对应的空预制体: 不激活的空节点, 名字为路径的最后一段
    private GameObject GetBlankPrefab(string path)
    {
        GameObject prefab;
        // A cached placeholder that Unity has destroyed compares equal to null, so it is rebuilt
        // instead of returned.
        if (!dicBlankPrefab.TryGetValue(path, out prefab) || prefab == null)
        {
            // The name is the text after the last slash: "ui/bag/item" gives "item". With no
            // slash, LastIndexOf gives -1, so the whole path is kept.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            prefab = new GameObject(name);
            prefab.SetActive(false);
            // The placeholder is kept across scene loads so the cached entry stays valid.
            Object.DontDestroyOnLoad(prefab);
            dicBlankPrefab[path] = prefab;
        }
        return prefab;
    }
}
