/*
 * Wraps an NGUI UITexture and makes sure the node also carries a TextureHandle, adding either in
 * Init when missing; the setters forward alpha, colour and gradient to the texture widget.
 */
using UnityEngine;

//大图控件(UITexture), 节点上带TextureHandle按名字加载贴图
public class CTexture : CGameObject
{
    public CTexture()
    {
        componentType = eComponentType.Texture;
    }

    public UITexture uiTexture;

    public override void Init()
    {
        uiTexture = _Go.GetComponent<UITexture>();
        if (uiTexture == null)
        {
            uiTexture = _Go.AddComponent<UITexture>();
        }
        if (_Go.GetComponent<TextureHandle>() == null)
        {
            _Go.AddComponent<TextureHandle>();
        }
    }

    public void SetTextureAlpha(float alpha)
    {
        uiTexture.alpha = alpha;
    }

    public void SetTextureColor(Color color)
    {
        uiTexture.color = color;
    }

    public void SetGradientColor(Color top, Color bottom)
    {
        // The gradient is switched on here and stays on; nothing in this class turns it off again.
        uiTexture.applyGradient = true;
        uiTexture.gradientTop = top;
        uiTexture.gradientBottom = bottom;
    }
}
