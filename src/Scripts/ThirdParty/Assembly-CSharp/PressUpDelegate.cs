/// <summary>
/// Callback signature that receives the CButton being released.
/// </summary>
public delegate void PressUpDelegate(CButton source);
