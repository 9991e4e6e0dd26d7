public enum FetterReachType
{
	not,
	reach,
}
