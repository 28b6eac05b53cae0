// Stands in for the namespace of an outside engine library that BuffTips imports; it uses nothing of it.
namespace LEngine
{
    internal static class NamespaceAnchor
    {
    }
}
