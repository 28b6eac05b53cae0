/*
 * Lists item catalogs as byte values, with Normal as zero.
 */
namespace Protocols
{
    public enum EItemCatalogues : byte
    {
        Normal,
        VItem,
        Equip,
        Resource,
    }
}
