/// <summary>
/// Callback signature that receives the CButton being pressed down.
/// </summary>
public delegate void PressDownDelegate(CButton source);
