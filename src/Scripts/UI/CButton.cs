/*
 * Wraps a UI button object. Init attaches a ButtonEvent and routes its callbacks through private
 * methods, which call the delegates registered by the Set...Deleate methods and pass this button
 * as the source. Init also sets up the UIButton tint colors. Init must run before the other
 * members, because they use the uiButton and uiSprite it fetches. Enabling goes through SetEnable,
 * which sets UIButton.isEnabled and then runs an enable delegate that, by default, recolors child
 * widgets.
 */
using UnityEngine;

//通用按钮组件
public class CButton:CGameObject
{
    public CButton()
    {
        componentType = eComponentType.Button;
    }
    private EnableDelegate m_EnableDelegate;
    private ClickDelegate m_ClickDelegate;
    private PressDownDelegate m_PressDownDelegate;
    private PressUpDelegate m_PressUpDelegate;
    private LongPressDelegate m_LongPressDelegate;
    private DragDelegate m_DragDelegate;

	private UIButton uiButton;
	private UISprite uiSprite;
    private string seName = "ui_dianji1";

	public override void Init()
	{
		ButtonEvent button = _Go.GetComponent<ButtonEvent>();
		if(button == null)
		{
			button = _Go.AddComponent<ButtonEvent>();
		}

		// The private wrappers are bound here only once, but they read the delegate fields when
		// they are called, so delegates set later through the setters still take effect without
		// running Init again.
		button.ClickCallback = ClickCallback;
		button.PressDownCallback = PressDownCallback;
		button.PressUpCallback = PressUpCallback;
		button.LongPressCallback = LongPressCallback;
        button.DragCallBack = DragCallback;

		uiButton = _Go.GetComponent<UIButton>();
		if(uiButton == null)
		{
			uiButton = _Go.AddComponent<UIButton>();
		}
		if(uiButton.tweenTarget == null)
		{
			uiButton.tweenTarget = _Go;
		}
		// A zero duration makes color changes on the tween target apply without a fade.
		uiButton.duration = 0f;

		// A UISprite is not added when it is absent, so Size, the sprite setters and GetWidget
		// expect the object to have one already.
		uiSprite = _Go.GetComponent<UISprite>();

		StateColor(true);
        m_EnableDelegate = DefaultEnableCallback;
	}

    public override UIWidget GetWidget()
    {
        return uiSprite;
    }

    public Vector2 Size
    {
        get { return new Vector2() { x = uiSprite.width,y=uiSprite.height}; }
        // Float components are truncated to int, so 10.7 becomes 10.
        set { uiSprite.width = (int)value.x;uiSprite.height = (int) value.y; }
    }

    public void SetSpriteName(string spriteName)
    {
        uiSprite.spriteName = spriteName;
        // Also set as the UIButton normal sprite, so the button treats this sprite as its normal
        // state.
        uiButton.normalSprite = spriteName;
    }

    public void SetSpriteColor(Color color)
    {
        uiSprite.color = color;
    }

    public void SetSpriteAlpha(float alpha)
    {
        uiSprite.alpha = alpha;
    }

    //设置可用回调
    public void SetEnableDelegate(EnableDelegate enableDelegate)
    {
        m_EnableDelegate = enableDelegate;
    }

    /// <summary>
    /// The default enable delegate tints every child widget, including inactive ones. Labels get
    /// the label normal or disabled color and other widgets get the general ones. The button's own
    /// sprite is skipped.
    /// </summary>
    private void DefaultEnableCallback(CButton source,bool isEnabled)
    {
        UIWidget[] widgets = uiButton.transform.GetComponentsInChildren<UIWidget>(true);
        foreach (var widget in widgets)
        {
            if (widget == GetWidget())
            {
                continue;
            }
            if (widget is UILabel)
            {
                widget.color = isEnabled ? Const.btnLabelNormalColor : Const.btnLabelDisabledColor;
            }
            else
            {
                widget.color = isEnabled ? Const.btnNormalColor : Const.btnDisabledColor;
            }
        }
    }
    //设置点击回调
    public void SetClickDelegate(ClickDelegate clickDelegate)
    {
        m_ClickDelegate = clickDelegate;
    }

    private void ClickCallback()
    {
        if (m_ClickDelegate != null)
        {
            m_ClickDelegate(this);
        }

        // The sound plays on every click, even when no click delegate is set.
        SoundManager.Ins.sePlayer.PlaySE(seName);
    }
    //设置Press Down 回调
    public void SetPressDownDeleate(PressDownDelegate pressDownDelegate)
    {
        m_PressDownDelegate = pressDownDelegate;
    }

    private void PressDownCallback()
    {
        if (m_PressDownDelegate != null)
        {
            m_PressDownDelegate(this);
        }
    }

    //设置Press Up 回调
    public void SetPressUpDeleate(PressUpDelegate pressUpDelegate)
    {
        m_PressUpDelegate = pressUpDelegate;
    }

    private void PressUpCallback()
    {
        if (m_PressUpDelegate != null)
        {
            m_PressUpDelegate(this);
        }
    }

    //设置长按回调
    public void SetLongPressDeleate(LongPressDelegate longPressDelegate)
    {
        m_LongPressDelegate = longPressDelegate;
    }

    private void LongPressCallback()
    {
        if (m_LongPressDelegate != null)
        {
            m_LongPressDelegate(this);
        }
    }

    //设置拖动回调
    public void SetDragDeleate(DragDelegate dragDelegate)
    {
        m_DragDelegate = dragDelegate;
    }

    private void DragCallback()
    {
        if (m_DragDelegate != null)
        {
            m_DragDelegate(this);
        }
    }

    //是否显示按钮状态颜色.需要配合Button Color组件
    public void StateColor(bool enable)
    {
        if (enable)
        {
            uiButton.defaultColor = Const.btnNormalColor;
            // When a hover or pressed sprite exists, that tint is white, so the sprite swap alone
            // shows the state.
            uiButton.hover = string.IsNullOrEmpty(uiButton.hoverSprite) ? Const.btnHoverColor : Color.white;
            uiButton.pressed = string.IsNullOrEmpty(uiButton.pressedSprite) ? Const.btnPressedColor : Color.white;
            uiButton.disabledColor = Const.btnDisabledColor;
        }
        else
        {
            // Turning state colors off uses white for every state, leaving the sprite's own colors
            // unchanged.
            uiButton.defaultColor = Color.white;
            uiButton.hover = Color.white;
            uiButton.pressed = Color.white;
            uiButton.disabledColor = Color.white;
        }
    }

    public void SetEnable(bool isEnabled)
    {
        // The delegate runs after isEnabled is set. If null is registered, no recoloring happens.
        uiButton.isEnabled = isEnabled;
        if (m_EnableDelegate != null)
        {
            m_EnableDelegate(this, isEnabled);
        }
    }

    public bool GetEnable()
    {
        return uiButton.isEnabled;
    }

    public void SetClickSound(string seName)
    {
        this.seName = seName;
    }
}
