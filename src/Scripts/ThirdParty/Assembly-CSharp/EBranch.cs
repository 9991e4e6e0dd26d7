/// <summary>
/// cn is 0 and so the default branch; korea and gat are 1 and 2.
/// </summary>
public enum EBranch
{
	cn,
	korea,
	gat,
}
