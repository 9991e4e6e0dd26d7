/// <summary>
/// Callback signature that receives the CButton being dragged.
/// </summary>
public delegate void DragDelegate(CButton source);
