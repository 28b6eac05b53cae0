namespace Logic
{
    /// <summary>
    /// Holds namespace Logic, which ProduceDetailView's using line names; nothing else lives there.
    /// </summary>
    internal static class LogicNamespace
    {
    }
}
