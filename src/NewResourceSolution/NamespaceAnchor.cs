namespace NewResourceSolution
{
    /// <summary>
    /// Holds the namespace that AnnounceTipsControl names in a using line and takes nothing from.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
