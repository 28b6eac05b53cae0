/// <summary>
/// How an achievement counts (AchievementEntry.CountType); a tip prefab shows one type. Max is the
/// type of an achievement with no table row.
/// </summary>
public enum AchievementType
{
    Max = 1000,
}
