/// <summary>
/// Value pair of an int id and an int num, both 0 by default.
/// </summary>
public struct ItemSimpleInfo {
	public int id;
	public int num;
}
