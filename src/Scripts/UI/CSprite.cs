/*
 * Wraps an NGUI UISprite on the node, adding one in Init if absent, and forwards sprite name,
 * atlas, pivot, colour, alpha, gradient and size to it.
 */
using UnityEngine;

//图片控件
public class CSprite : CGameObject
{
    public CSprite()
    {
        componentType = eComponentType.Sprite;
    }

    private UISprite uiSprite;

    public override void Init()
    {
        uiSprite = _Go.GetComponent<UISprite>();
        if (uiSprite == null)
        {
            uiSprite = _Go.AddComponent<UISprite>();
        }
    }

    public UISprite GetUISprite()
    {
        return uiSprite;
    }

    public void SetSpriteName(string spriteName)
    {
        uiSprite.spriteName = spriteName;
    }

    public void SetSprite(UIAtlas atlas, string spriteName, UIWidget.Pivot pivot)
    {
        // Atlas, sprite name and pivot are set together in one call.
        uiSprite.atlas = atlas;
        uiSprite.spriteName = spriteName;
        uiSprite.pivot = pivot;
    }

    public void SetSpriteColor(Color color)
    {
        uiSprite.color = color;
    }

    public void SetSpriteAlpha(float alpha)
    {
        uiSprite.alpha = alpha;
    }

    public void SetGradientColor(Color top, Color bottom)
    {
        // The gradient is switched on here and stays on; nothing in this class turns it off again.
        uiSprite.applyGradient = true;
        uiSprite.gradientTop = top;
        uiSprite.gradientBottom = bottom;
    }

    public Vector2 Size
    {
        get { return new Vector2(uiSprite.width, uiSprite.height); }
        set
        {
            // The casts drop the fraction: a size of (120.7, 40.2) becomes 120 by 40.
            uiSprite.width = (int)value.x;
            uiSprite.height = (int)value.y;
        }
    }

    //按图片原尺寸显示
    public void Snap()
    {
        // MakePixelPerfect resizes the widget to the sprite's native pixel size.
        uiSprite.MakePixelPerfect();
    }
}
