namespace StaticDataPersistentSystem
{
    /// <summary>
    /// Holds the namespace that BuffTips imports; it uses nothing of it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
