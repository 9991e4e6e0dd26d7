/// <summary>
/// Callback signature that receives the long-pressed CButton.
/// </summary>
public delegate void LongPressDelegate(CButton source);
