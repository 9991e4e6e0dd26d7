/// <summary>
/// Explicit values: male at 0 is the default, and female is 1.
/// </summary>
public enum ESex {
	male = 0,
	female = 1,
}
