/// <summary>
/// Value struct of three display flags, a description, a level, an unlock level and a color string;
/// defaults are false, null and 0.
/// </summary>
public struct AttributeInfo {
	public bool showNumInfo;
	public bool showLevelInfo;
	public bool showLock;
	public string attrDesc;
	public int level;
	public int unLockLevel;
	public string color;
}
