/// <summary>
/// Catalog of an achievement (AchievementEntry.Catalog); Person to Couple index the logic's lists
/// from 0.
/// </summary>
public enum AchievementCatalog
{
    None = 0,
    Person = 1,
    Guild = 2,
    Couple = 3,
    Max = 4,
}
