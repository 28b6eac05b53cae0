namespace NetworkInput
{
    /// <summary>
    /// Holds the namespace that AchievementUnit and AchievementUIControl import; they use nothing of it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
