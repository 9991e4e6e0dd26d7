/// <summary>
/// Holds two string fields, both null by default; isDebug is a string, not a bool.
/// </summary>
public struct LocalTxtDataInfo {
	public string channeid;
	public string isDebug;
}
