/*
 * Maps typed names to control wrappers for one panel or component root. GetCom parses the
 * "(Kind)name" prefix, builds the matching wrapper, finds the node by a depth-first search that
 * stops at other registered roots or creates a placeholder node when none exists, adds
 * kind-specific parts, then binds, caches and initialises the wrapper. Two static sets are shared
 * by every instance: registered roots, which bound each search, and placeholders, for which the
 * static constructor's hook adds any component requested. Dispose undoes these registrations for
 * this panel and for the panels of its controls' child items.
 */
using System.Collections.Generic;
using UnityEngine;

//一个界面(或一个组件)的控件表: 按 "(类型)名字" 查找节点并包装成控件
//节点在界面下按名字查找(不进入子组件); 找不到时创建一个该类型的空节点, 所以界面上只有代码用到的控件
//同一个名字同一个类型只创建一个控件对象(缓存)
public class CPanel
{
    public GameObject go;

    //所有界面/组件的根节点, 查找节点时不进入别的界面或组件
    private static readonly HashSet<GameObject> setRoot = new HashSet<GameObject>();

    //这里创建的空节点代替预制体的节点: 代码用GetComponent向它取的部件, 预制体上本来就有, 取时补上
    //(替身自己的查找不算: 只对本程序集的调用)
    private static readonly HashSet<GameObject> setPlaceholder = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Keys are the full prefixed names, so "(Label)x" and "(Sprite)x" get separate wrappers even
    /// when they resolve to the same node.
    /// </summary>
    private readonly Dictionary<string, CGameObject> dicCom = new Dictionary<string, CGameObject>();
    private readonly List<CGameObject> listCom = new List<CGameObject>();

    static CPanel()
    {
        // The hook adds and returns the requested component only when the caller is this assembly,
        // the node is a registered placeholder and the type is a concrete Component; in every
        // other case it answers null.
        GameObject.missingPart = (goPart, type, asker) =>
            asker == typeof(CPanel).Assembly && setPlaceholder.Contains(goPart) && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                ? goPart.AddComponent(type) : null;
    }

    public CPanel(GameObject go)
    {
        this.go = go;
        // Registering the root makes FindChild from any other panel skip this whole subtree.
        setRoot.Add(go);
    }

    //已查找过的控件, 按第一次查找的顺序
    public IList<CGameObject> Coms
    {
        get { return listCom.AsReadOnly(); }
    }

    //name: "(Label)lbl_title" 这种带类型前缀的名字; 不带前缀按 GameObject 处理
    public CGameObject GetCom(string name)
    {
        // A null or empty name, or a panel without a node, yields null.
        if (string.IsNullOrEmpty(name) || go == null)
        {
            return null;
        }

        CGameObject com;
        // A cache hit returns the same wrapper without searching or running Init again.
        if (dicCom.TryGetValue(name, out com))
        {
            return com;
        }

        string kind;
        string goName;
        ParseName(name, out kind, out goName);
        com = NewCom(kind);
        // An unknown prefix such as "(Slider)x" is logged and returns null; nothing is cached, so
        // each later call logs again.
        if (com == null)
        {
            LogUtil.LogError_sys("CPanel GetCom unknown type : " + name, false);
            return null;
        }

        Transform child = FindChild(go.transform, goName);
        GameObject goChild;
        if (child == null)
        {
            goChild = new GameObject(goName);
            UITool.AddChild(goChild.transform, go.transform);
            setPlaceholder.Add(goChild);
        }
        else
        {
            goChild = child.gameObject;
        }
        // Kind-specific parts are added before Init, which then fetches or adds the control's own
        // component.
        AddKindPart(goChild, kind);

        com.SetGo(goChild, this);
        // The wrapper is cached before Init runs, so a lookup of the same name from inside Init
        // returns this wrapper.
        dicCom[name] = com;
        listCom.Add(com);
        com.Init();
        return com;
    }

    //不带前缀时按T的类型补上前缀: GetCom<CLabel>("lbl_x") == GetCom("(Label)lbl_x")
    public T GetCom<T>(string name) where T : CGameObject
    {
        if (name != null && !name.StartsWith("("))
        {
            // For example GetCom<CLabel>("lbl_x"): "CLabel".Substring(1) is "Label", giving
            // "(Label)lbl_x". A name already starting with "(" is passed unchanged, and the as
            // cast gives null when the wrapper is not a T.
            name = "(" + typeof(T).Name.Substring(1) + ")" + name;
        }
        return GetCom(name) as T;
    }

    //界面销毁时调用
    internal void Dispose()
    {
        // The wrappers stay bound to their nodes; only the shared registrations and this panel's
        // caches are released, and child item panels are disposed recursively.
        setRoot.Remove(go);
        foreach (CGameObject com in listCom)
        {
            setPlaceholder.Remove(com.Go);
            foreach (BaseComponentView item in com.Items)
            {
                if (item.panel != null)
                {
                    item.panel.Dispose();
                }
            }
        }
        dicCom.Clear();
        listCom.Clear();
    }

    private static void ParseName(string name, out string kind, out string goName)
    {
        // For "(Label)lbl_title" end is 6, so kind is "Label" and goName "lbl_title". "()x" gives
        // an empty kind that NewCom rejects; a name without a leading "(" or without ")" is taken
        // whole as a plain GameObject.
        int end = name.IndexOf(')');
        if (name.StartsWith("(") && end > 0)
        {
            kind = name.Substring(1, end - 1);
            goName = name.Substring(end + 1);
        }
        else
        {
            kind = eComponentType.GameObject.ToString();
            goName = name;
        }
    }

    private static CGameObject NewCom(string kind)
    {
        // Any kind not listed returns null, which GetCom logs as an unknown type.
        switch (kind)
        {
            case "GameObject": return new CGameObject();
            case "Label": return new CLabel();
            case "Sprite": return new CSprite();
            case "Button": return new CButton();
            case "Checkbox": return new CCheckbox();
            case "Grid": return new CGrid();
            case "ScrollPanel": return new CScrollPanel();
            case "ProgressBar": return new CProgressBar();
            case "Texture": return new CTexture();
            case "Input": return new CInput();
            case "Table": return new CTable();
        }
        return null;
    }

    //按名字深度查找, 不进入别的界面或组件(AddItem的子组件)
    private static Transform FindChild(Transform parent, string goName)
    {
        // Children are visited in order and depth-first, so with duplicate names the first one in
        // that order wins.
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // Only children are checked against the root set, which lets a search start at this
            // panel's own registered root.
            if (setRoot.Contains(child.gameObject))
            {
                continue;
            }
            if (child.name == goName)
            {
                return child;
            }
            Transform result = FindChild(child, goName);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }

    //空节点补上这种控件本身的NGUI组件(Label/Sprite等自己的组件由控件Init补上)
    private static void AddKindPart(GameObject goChild, string kind)
    {
        // Kinds not listed here get their parts only from their wrapper's Init.
        switch (kind)
        {
            case "GameObject":
                if (goChild.GetComponent<UIWidget>() == null)
                {
                    goChild.AddComponent<UIWidget>();
                }
                break;
            case "Button":
                if (goChild.GetComponent<UISprite>() == null)
                {
                    goChild.AddComponent<UISprite>();
                }
                break;
            case "Checkbox":
                if (goChild.GetComponent<UISprite>() == null)
                {
                    goChild.AddComponent<UISprite>();
                }
                // Find looks for a direct child named checkmark; when there is none, one with a
                // UISprite is created under the checkbox.
                if (goChild.transform.Find("checkmark") == null)
                {
                    GameObject checkmark = new GameObject("checkmark");
                    checkmark.AddComponent<UISprite>();
                    UITool.AddChild(checkmark.transform, goChild.transform);
                }
                break;
        }
    }
}
