/*
 * Loads a texture through the bundle system into the sibling UITexture. Awake resolves the folder
 * path once and uses a default folder when path is empty. The TexSpriteName setter and OnEnable
 * both go through MLoadTexture, and the asset arrives later in LoadTextureBg. With unLoadOnDisable
 * set, disabling clears both the texture and the stored name.
 */
using UnityEngine;

public class TextureHandle : MonoBehaviour
{
    public string path = string.Empty;

    public bool unLoadOnDisable = false;

    private UITexture tex;

    private string texSpriteName;

    public string TexSpriteName
    {
        get
        {
            return texSpriteName;
        }
        set
        {
            texSpriteName = value;
            MLoadTexture();
        }
    }

    void Awake()
    {
        tex = GetComponent<UITexture>();
        if (path.Equals(string.Empty))
        {
            path = PathUtil.GetTextureRelativePath("wjyh/");
        }
        else
            path = PathUtil.GetTextureRelativePath(path + "/");
    }

    void OnEnable()
    {
        MLoadTexture();
    }

    void OnDisable()
    {
        if (unLoadOnDisable)
            if (tex != null)
                if (tex.mainTexture != null)
                {
                    tex.mainTexture = null;
                    // Clearing the name as well means OnEnable does not reload until a new name is
                    // assigned.
                    texSpriteName = null;
                }
    }

    public void UnLoadTexture()
    {
        if (tex != null)
            if (tex.mainTexture != null)
                tex.mainTexture = null;
    }

    private void MLoadTexture()
    {
        if (null == tex || string.IsNullOrEmpty(texSpriteName))
            return;
        if (null != tex.mainTexture && tex.mainTexture.name == texSpriteName)
            return;
        BundleManager.Ins.LoadTexture(path + texSpriteName, LoadTextureBg);
    }

    private void LoadTextureBg(string interim, Object asset)
    {
        tex.mainTexture = asset as Texture;
    }

    public void SetPivot(UIWidget.Pivot pivot = UIWidget.Pivot.Center)
    {
        if (tex != null)
            tex.pivot = pivot;
    }
}
