/// <summary>
/// Callback that receives the clicked CCheckbox.
/// </summary>
public delegate void OnCheckBoxClick(CCheckbox checkbox);
