/// <summary>
/// Callback that takes an item count, a close callback, the UI type to open next, the source button
/// and a consume-tip code.
/// </summary>
public delegate void LackItemDelegate(int itemCount, VoidDelegate closeUIDel, CloseSacOpenMediatorType type, CButton source, int consumeTip);
