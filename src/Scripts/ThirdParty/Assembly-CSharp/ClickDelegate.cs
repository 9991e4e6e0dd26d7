/// <summary>
/// Callback signature that receives the CButton that raised the click.
/// </summary>
public delegate void ClickDelegate(CButton source);
