/*
 * Wraps an NGUI UILabel on the node, adding one in Init if absent, and forwards text, font size,
 * colour and alpha to it.
 */
using UnityEngine;

//文字控件
public class CLabel : CGameObject
{
    public CLabel()
    {
        componentType = eComponentType.Label;
    }

    public UILabel uiLabel;

    public override void Init()
    {
        uiLabel = _Go.GetComponent<UILabel>();
        if (uiLabel == null)
        {
            uiLabel = _Go.AddComponent<UILabel>();
        }
    }

    public string Text
    {
        get { return uiLabel.text; }
        set { uiLabel.text = value; }
    }

    public int FontSize
    {
        set { uiLabel.fontSize = value; }
    }

    public Color Color
    {
        set { uiLabel.color = value; }
    }

    public void SetColor(Color color)
    {
        uiLabel.color = color;
    }

    public void SetAlpha(float alpha)
    {
        uiLabel.alpha = alpha;
    }

    //文字显示出来的尺寸
    public Vector2 Size
    {
        // printedSize is the size of the text as rendered, which can differ from the widget's own
        // width and height.
        get { return uiLabel.printedSize; }
    }
}
