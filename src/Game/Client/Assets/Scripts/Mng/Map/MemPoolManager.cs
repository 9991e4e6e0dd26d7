/*
 * Caches prefabs and recycles instances for battle maps. Prefabs registered as always-available
 * (the default creature, item and mask from Resources, and flag prefabs from bundles) are cloned
 * on request. Per-map prefabs in dicPrefab serve GetInstance, which first reuses objects handed
 * back through RemoveInstance, up to a per-name cap. Handed-back objects sit under an inactive
 * root that survives scene loads: PreMap creates the per-map holder for them, and ClearCurMap
 * drops the map caches and destroys that holder. Behavior trees are loaded once and chosen by
 * creature type.
 */
using BehaviorDesigner.Runtime;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool for one name: list holds idle instances and max caps how many are kept. The default of
/// 0 makes RemoveInstance destroy everything until SetMemPoolVo raises the cap.
/// </summary>
class MemPoolVo
{
    public int max = 0;
    public List<GameObject> list = new List<GameObject>();
}

public class MemPoolManager : Singleton<MemPoolManager>
{
    private const string GoInstance = "instance";
    private Transform transformGo;
    private Transform transformRoot;

    private Texture textureDefault;
    public Texture textureBg;

    private Material materialPlanarShadow;

    private readonly string DEFAULT_MASK = PathUtil.GetPrefabDefaultPath("mask");
    private readonly string DEFAULT_CREATURE = PathUtil.GetPrefabDefaultPath("creature");
    private readonly string DEFAULT_COLLECT = PathUtil.GetPrefabDefaultPath("item");
    private readonly string DEFAULT_TEXTURE = PathUtil.GetPrefabDefaultPath("texture");

    private Dictionary<string, ExternalBehavior> dicExternalBehavior = new Dictionary<string, ExternalBehavior>();

    /// <summary>
    /// These prefabs last for the whole session, since ClearCurMap does not clear this dictionary.
    /// </summary>
    private Dictionary<string, GameObject> dicAlwaysPrefab = new Dictionary<string, GameObject>();

    /// <summary>
    /// The per-map prefab cache and the idle-instance pools, both emptied by ClearCurMap.
    /// </summary>
    private Dictionary<string, GameObject> dicPrefab = new Dictionary<string, GameObject>();
    private Dictionary<string, MemPoolVo> dicInstance = new Dictionary<string, MemPoolVo>();

    public MemPoolManager() { }

    /// <summary>
    /// The default getters and GetPlanarShadowIns depend on this having run. A default that was
    /// never registered makes its getter return null.
    /// </summary>
    public void InitDefault()
    {
        materialPlanarShadow = LoadManager.Ins.LoadResources<Material>(PathUtil.GetPrefabDefaultPath("planarShadow"));

        textureDefault = LoadManager.Ins.LoadResources<Texture>(DEFAULT_TEXTURE);

        SetAlwaysPrefabResource(DEFAULT_CREATURE);
        SetAlwaysPrefabResource(DEFAULT_COLLECT);
        SetAlwaysPrefabResource(DEFAULT_MASK);

        Singleton<AtlasMgr>.Ins.LoadDefaultFont();
    }

    public void InitFontAndAtlas() {
        if (Game.Ins.is_mediator_bundle)
        {
            Singleton<AtlasMgr>.Ins.InitAll();
        }
        else {
            Singleton<AtlasMgr>.Ins.InitDynamic();
        }
    }
    public void Init()
    {
        GameObject go = new GameObject("MemPoolManager");
        // The root is kept across scene loads and is inactive, so pooled objects parented beneath
        // it are hidden without changing their own active flag.
        Object.DontDestroyOnLoad(go);
        go.SetActive(false);
        transformRoot = go.transform;
    }

    private void CreateGoInstance()
    {
        transformGo = new GameObject(GoInstance).transform;
        transformGo.parent = transformRoot;
    }

    /// <summary>
    /// Dictionary.Add in SetAlwaysExternalBehavior throws on a repeated name, so this can run only
    /// once per manager. Flag prefabs are requested for every EFlagType name except none, and the
    /// component_hud pool may keep 20 idle instances.
    /// </summary>
    internal void SetAlways()
    {
        InitExternalBehavior();

        foreach (string name in System.Enum.GetNames(typeof(EFlagType)))
        {
            if (name != EFlagType.none.ToString())
            {
                SetAlwaysPrefabBundle(PathUtil.GetFlagRelativePath(name));
            }
        }

        SetMemPoolVo("slg/component_hud", 20);
    }

    public GameObject GetDefaultModel()
    {
        return GetInstanceAlways(DEFAULT_COLLECT);
    }

    public GameObject GetDefaultCreature()
    {
        return GetInstanceAlways(DEFAULT_CREATURE);
    }

    public GameObject GetDefaultMask()
    {
        return GetInstanceAlways(DEFAULT_MASK);
    }

    public Texture GetBlackTex()
    {
        return textureDefault;
    }

    public Material GetPlanarShadowIns()
    {
        // Each call returns a new copy, so each renderer gets its own shadow material.
        return Object.Instantiate(materialPlanarShadow) as Material;
    }

    /// <summary>
    /// Returns a fresh clone, never a pooled object. An unregistered name or a null stored prefab
    /// gives null.
    /// </summary>
    public GameObject GetInstanceAlways(string name)
    {
        if (!dicAlwaysPrefab.ContainsKey(name))
        {
            return null;
        }
        GameObject goPrefab = dicAlwaysPrefab[name];
        if (goPrefab != null)
        {
            return Object.Instantiate(goPrefab) as GameObject;
        }
        return null;
    }
        

    private void LoadPrefab(string name, System.Func<string, GameObject> delegateGetPrefab)
    {
        // The first successful registration wins. A null load is not stored, so a later call can
        // retry it.
        if (!dicAlwaysPrefab.ContainsKey(name))
        {
            GameObject goPrefab = delegateGetPrefab(name);
            if (goPrefab != null)
            {
                dicAlwaysPrefab[name] = goPrefab;
            }
        }
    }

    public void SetAlwaysPrefabResource(string name)
    {
        LoadPrefab(name, LoadManager.Ins.LoadResourcesGo);
    }

    public void SetAlwaysPrefabBundle(string name)
    {
        BundleManager.Ins.LoadTexture(name, LoadDelegateSetAlwaysPrefabBundle);
    }

    /// <summary>
    /// Stores the asset under the key the callback receives, and ignores assets that are not
    /// GameObjects or whose key is already registered.
    /// </summary>
    private void LoadDelegateSetAlwaysPrefabBundle(string interim, Object asset)
    {
        if (!dicAlwaysPrefab.ContainsKey(interim))
        {
            GameObject prefab = asset as GameObject;
            if (prefab != null)
            {
                dicAlwaysPrefab[interim] = prefab;
            }
        }
    }

    public void SetAlwaysPrefabMediator(string name)
    {
        LoadPrefab(name, LoadManager.Ins.LoadGoMediator);
    }

    /// <summary>
    /// Reuses the most recently returned idle instance first, last in first out. That object comes
    /// back still parented under the pool holder, so callers reparent it. Otherwise the cached
    /// prefab is cloned, after loading it from a bundle file on first use. A failed load returns
    /// null and is not cached, so the next call tries again.
    /// </summary>
    public GameObject GetInstance(string name)
    {
        MemPoolVo vo = GetMemPoolVo(name);
        int len = vo.list.Count;
        GameObject go;
        if (len > 0)
        {
            go = vo.list[len - 1];
            vo.list.RemoveAt(len - 1);
            return go;
        }

        GameObject goPrefab;
        if (dicPrefab.ContainsKey(name))
        {
            goPrefab = dicPrefab[name];
        }
        else
        {
            LogUtil.Log_landetor(" goPrefab not exist : " + name);
            goPrefab = BundleManager.Ins.LoadFromFileGameObject(name);
        }
        if (goPrefab == null)
        {
            return null;
        }
        else
        {
            dicPrefab[name] = goPrefab;
            return Object.Instantiate(goPrefab) as GameObject;
        }
    }

    /// <summary>
    /// Follows the same order as GetInstance but delivers through loadDelegate. When the prefab is
    /// not cached, loading and delivery go to BundleManager.LoadTexture with the same delegate, and
    /// dicPrefab is not filled here.
    /// </summary>
    public void GetInstanceBundle(string name, LoadDelegate loadDelegate)
    {
        MemPoolVo vo = GetMemPoolVo(name);
        int len = vo.list.Count;
        GameObject go;
        if (len > 0)
        {
            go = vo.list[len - 1];
            vo.list.RemoveAt(len - 1);
            loadDelegate(name, go);
        }
        else if (dicPrefab.ContainsKey(name))
        {
            GameObject goPrefab = dicPrefab[name];
            if (goPrefab != null)
            {
                dicPrefab[name] = goPrefab;
                go = Object.Instantiate(goPrefab) as GameObject;
                loadDelegate(name, go);
            }
        }
        else
        {
            LogUtil.Log_landetor(" goPrefab not exist : " + name);
            BundleManager.Ins.LoadTexture(name, loadDelegate);
        }
    }

    internal void SetMemPoolVo(string name, int max)
    {
        MemPoolVo vo = GetMemPoolVo(name);
        vo.max = max;
    }

    /// <summary>
    /// Keeps the object while the pool holds fewer than max, parenting it under the hidden holder,
    /// and otherwise destroys it. With max 20, an object returned while 20 are idle is destroyed.
    /// </summary>
    internal void RemoveInstance(string name, GameObject go)
    {
        MemPoolVo vo = GetMemPoolVo(name);
        if (vo.list.Count < vo.max)
        {
            vo.list.Add(go);
            go.transform.parent = transformGo;
        }
        else
        {
            Object.Destroy(go);
        }
    }

    MemPoolVo GetMemPoolVo(string name)
    {
        if (!dicInstance.ContainsKey(name))
        {
            dicInstance[name] = new MemPoolVo();
        }
        return dicInstance[name];
    }

    /// <summary>
    /// Destroying the holder also destroys the pooled objects under it, which matches the cleared
    /// pools. PreMap must run before the next RemoveInstance so that pooled objects get a new
    /// holder.
    /// </summary>
    public void ClearCurMap()
    {
        dicPrefab.Clear();
        dicInstance.Clear();
        if (transformGo != null)
        {
            Object.Destroy(transformGo.gameObject);
        }

        NGUITools.DestroyChildren(Battlefield.Ins.tfWallEffectDefult);
        NGUITools.DestroyChildren(Battlefield.Ins.tfWallEffectCountryWarAtk);
    }

    public void PreMap(BattlefieldConfigVo mapConfigVo)
    {
        CreateGoInstance();
    }

    private void InitExternalBehavior()
    {
        {
            SetAlwaysExternalBehavior("PlayerMainSlg");
            SetAlwaysExternalBehavior("MonsterMainSlg");
            SetAlwaysExternalBehavior("WallMainSlg");
        }
    }

    private void SetAlwaysExternalBehavior(string name)
    {
        ExternalBehavior go = Resources.Load<ExternalBehavior>(PathUtil.GetTreePath(name));
        dicExternalBehavior.Add(name, go);
    }

    /// <summary>
    /// TryGetValue leaves go null for a name that was never loaded.
    /// </summary>
    private ExternalBehavior GetExternalBehavior(string name)
    {
        ExternalBehavior go = null;
        dicExternalBehavior.TryGetValue(name, out go);
        return go;
    }

    /// <summary>
    /// The tree is picked by runtime type in this order. A creature of none of these types gets
    /// null.
    /// </summary>
    internal ExternalBehavior GetBehaviorTree(Creature c)
    {
        if (c is Player)
        {
            return GetExternalBehavior("PlayerMainMmo");
        }
        else if (c is Monster)
        {
            return GetExternalBehavior("MonsterMainSlg");
        }
        else if (c is Leader)
        {
            return GetExternalBehavior("PlayerMainSlg");
        }
        else if (c is CityWall)
        {
            return GetExternalBehavior("WallMainSlg");
        }

        return null;
    }
}
