/// <summary>
/// Explicit values: none at 0 and CountryWar at 1.
/// </summary>
public enum ECityWarType{
    none = 0,
    CountryWar = 1,
}
