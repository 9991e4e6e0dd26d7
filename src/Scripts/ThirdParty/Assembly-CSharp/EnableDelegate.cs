/// <summary>
/// Callback that receives the CButton and its new enabled flag.
/// </summary>
public delegate void EnableDelegate(CButton source, bool isEnbale);
