/// <summary>
/// Chinese at 0 is the default; English, Korea and Tw follow at 1 to 3.
/// </summary>
public enum ELanguageType
{
	Chinese,
	English,
    Korea,
    Tw,
}
