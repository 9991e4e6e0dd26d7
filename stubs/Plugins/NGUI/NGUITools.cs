// Stand-in for NGUITools: NGUI's helpers for adding, destroying, finding and activating UI GameObjects.
using UnityEngine;

public static class NGUITools
{
    // Instantiates prefab as a child of parent, at the parent's origin, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // A null prefab gives an empty GameObject here, whereas Unity's Instantiate throws on
        // null.
        GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // Destroys obj; a GameObject leaves its parent at once.
    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.SetParent(null);
        }
        Object.Destroy(obj);
    }

    // Destroys every child of t.
    public static void DestroyChildren(Transform t)
    {
        if (t == null)
        {
            return;
        }
        while (t.childCount > 0)
        {
            Destroy(t.GetChild(0).gameObject);
        }
    }

    // The first T on go or one of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    // Tells go's widgets their parent changed. Widgets here keep no cached panel, so there is nothing to refresh.
    public static void MarkParentAsChanged(GameObject go)
    {
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null && go.activeSelf != state)
        {
            go.SetActive(state);
        }
    }

    // The pivot's position inside a rectangle, (0,0) bottom-left to (1,1) top-right (stand-in internals).
    internal static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        switch (pv)
        {
            case UIWidget.Pivot.TopLeft: return new Vector2(0f, 1f);
            case UIWidget.Pivot.Left: return new Vector2(0f, 0.5f);
            case UIWidget.Pivot.Right: return new Vector2(1f, 0.5f);
            case UIWidget.Pivot.BottomRight: return new Vector2(1f, 0f);
            default: return new Vector2(0.5f, 0.5f);
        }
    }
}
