// Stand-in for NGUI's widget classes (UIRect, UIWidget, UIBasicSprite, UILabel, UISprite, UITexture, UIAtlas, UIFont): components holding what a widget shows; nothing is drawn.
using UnityEngine;

// What every NGUI rectangle has: an alpha and four corners in world space.
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    // bottom-left, top-left, top-right, bottom-right, in world space
    public virtual Vector3[] worldCorners
    {
        get
        {
            Vector2 size = GetRectSize();
            Vector2 offset = GetRectCenter();
            Vector3 p = transform.position;
            float x0 = p.x + offset.x - size.x * 0.5f;
            float x1 = p.x + offset.x + size.x * 0.5f;
            float y0 = p.y + offset.y - size.y * 0.5f;
            float y1 = p.y + offset.y + size.y * 0.5f;
            return new Vector3[]
            {
                new Vector3(x0, y0, p.z),
                new Vector3(x0, y1, p.z),
                new Vector3(x1, y1, p.z),
                new Vector3(x1, y0, p.z),
            };
        }
    }

    // the rectangle's size
    internal virtual Vector2 GetRectSize()
    {
        return Vector2.zero;
    }

    // the rectangle's centre relative to the transform's position
    internal virtual Vector2 GetRectCenter()
    {
        return Vector2.zero;
    }
}

// A widget: a coloured rectangle of some size and depth, placed around its pivot.
public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Left,
        Center,
        Right,
        BottomRight,
    }

    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;
    private int mDepth;
    private Pivot mPivot = Pivot.Center;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    // The texture the widget draws with; a UITexture holds its own, other widgets have none.
    public virtual Texture mainTexture
    {
        get { return null; }
        set { }
    }

    // Sizes the widget to its content (a label to its printed text); widgets without content keep their size.
    public virtual void MakePixelPerfect()
    {
    }

    internal override Vector2 GetRectSize()
    {
        return new Vector2(mWidth, mHeight);
    }

    internal override Vector2 GetRectCenter()
    {
        Vector2 po = NGUITools.GetPivotOffset(mPivot);
        return new Vector2((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight);
    }
}

// The sprite-like widgets (sprites and textures) can be drawn with a top-to-bottom gradient.
public abstract class UIBasicSprite : UIWidget
{
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}

// A sprite from an atlas, named by spriteName.
public class UISprite : UIBasicSprite
{
    private string mSpriteName;
    private UIAtlas mAtlas;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }
}

// A widget that shows a whole texture.
public class UITexture : UIBasicSprite
{
    private Texture mTexture;

    public override Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

// A sprite atlas (the sprites themselves are art, which a headless player has none of).
public class UIAtlas : MonoBehaviour
{
}

// A bitmap font.
public class UIFont : MonoBehaviour
{
}

// A text label. Its printed size is measured headless: a full-width (CJK) character is fontSize wide,
// any other character half of that; lines are fontSize + spacingY high.
public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ResizeHeight,
    }

    private string mText = "";
    private int mFontSize = 16;
    private int mSpacingY;
    private Overflow mOverflow = Overflow.ShrinkContent;
    private Color mEffectColor = Color.black;
    private Color mGradientTop = Color.white;
    private Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    private UIFont mBitmapFont;
    private Font mTrueTypeFont;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            if (mOverflow == Overflow.ResizeHeight)
            {
                height = Mathf.RoundToInt(printedSize.y);
            }
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set { mSpacingY = value; }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { mGradientTop = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }

    public UIFont bitmapFont
    {
        get { return mBitmapFont; }
        set { mBitmapFont = value; if (value != null) mTrueTypeFont = null; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; if (value != null) mBitmapFont = null; }
    }

    // The size the text takes when printed; with ResizeHeight the lines wrap at the label's width.
    public Vector2 printedSize
    {
        get
        {
            float wrapWidth = mOverflow == Overflow.ResizeHeight ? width : float.MaxValue;
            float maxLine = 0f;
            float line = 0f;
            int lines = 1;
            foreach (char ch in StripColorCodes(mText))
            {
                if (ch == '\n')
                {
                    maxLine = Mathf.Max(maxLine, line);
                    line = 0f;
                    lines++;
                    continue;
                }
                float w = ch >= 0x2E80 ? mFontSize : mFontSize * 0.5f;
                if (line + w > wrapWidth && line > 0f)
                {
                    maxLine = Mathf.Max(maxLine, line);
                    line = 0f;
                    lines++;
                }
                line += w;
            }
            maxLine = Mathf.Max(maxLine, line);
            if (mText.Length == 0)
            {
                return Vector2.zero;
            }
            return new Vector2(maxLine, lines * mFontSize + (lines - 1) * mSpacingY);
        }
    }

    public override void MakePixelPerfect()
    {
        Vector2 size = printedSize;
        if (mOverflow != Overflow.ResizeHeight)
        {
            width = Mathf.Max(2, Mathf.RoundToInt(size.x));
        }
        height = Mathf.Max(2, Mathf.RoundToInt(size.y));
    }

    // NGUI's inline colour codes ([ff0000], [-], [b], [/b] ...) take no room when printed.
    private static string StripColorCodes(string s)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
        int i = 0;
        while (i < s.Length)
        {
            if (s[i] == '[')
            {
                int end = s.IndexOf(']', i);
                if (end > i && end - i <= 9 && IsCode(s.Substring(i + 1, end - i - 1)))
                {
                    i = end + 1;
                    continue;
                }
            }
            sb.Append(s[i]);
            i++;
        }
        return sb.ToString();
    }

    private static bool IsCode(string c)
    {
        if (c == "-" || c == "b" || c == "/b" || c == "i" || c == "/i" || c == "u" || c == "/u" || c == "s" || c == "/s" || c == "c" || c == "/c")
        {
            return true;
        }
        if (c.Length != 6 && c.Length != 8)
        {
            return false;
        }
        foreach (char ch in c)
        {
            if (!System.Uri.IsHexDigit(ch))
            {
                return false;
            }
        }
        return true;
    }
}
