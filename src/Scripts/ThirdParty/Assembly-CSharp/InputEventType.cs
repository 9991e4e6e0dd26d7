/// <summary>
/// Ten input events numbered 0 to 9; the explicit 5 on LMouseButtonDoubleClick matches its implicit
/// position.
/// </summary>
public enum InputEventType
{
    LMouseButtonDown,	//左下
    LMouseButtonUp,		//左抬
    RMouseButtonDown,	//右下
    RMouseButtonUp,		//右抬
    MouseMove,
    LMouseButtonDoubleClick = 5,
    KeyDown,
    TouchBegin,
    TouchEnd,
    TouchMove,
}
