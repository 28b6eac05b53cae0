/*
 * Lists drama quest catalogs; Daily is the only one, with value zero.
 */
namespace Protocols
{
    public enum EDramaQuestCatalog
    {
        Daily,
    }
}
