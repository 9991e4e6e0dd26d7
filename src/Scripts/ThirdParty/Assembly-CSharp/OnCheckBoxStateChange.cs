/// <summary>
/// Callback that receives the CCheckbox and its new boolean state.
/// </summary>
public delegate void OnCheckBoxStateChange(CCheckbox checkbox, bool state);
