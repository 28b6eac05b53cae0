/*
 * Format-and-arguments log callback that StaticDataVisitor.Init stores for SetTable's row counts.
 */
namespace StaticData
{
    public delegate void WriteLogDelegate(string format, params object[] args);
}
