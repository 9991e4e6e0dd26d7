/// <summary>
/// Identifies the achievement page categories, numbered from 1 through 5.
/// </summary>
public enum AchievePageType {
    Role = 1,
    Deity = 2,
    Fight = 3,
    City = 4,
    Accumulation = 5
}
